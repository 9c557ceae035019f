using UnityEngine;
using SWS;
using DG.Tweening;
using ControlFreak2;

//This is an example how to use control freak when you want to have something behave
//differently when a button is pressed. Please note that you would probably want such things
//to be implemented in a much more elegant way, but this code is easier to understand for people
//that are just here to get familiar with splineMove

[RequireComponent(typeof(splineMove))]
public class CameraInputDemo : MonoBehaviour
{    
    private splineMove myMove;
    public string infoText = "Welcome to this customized input example";

    void Start()
    {
        myMove = gameObject.GetComponent<splineMove>();

        //just start pathing regularly first
        myMove.StartMove();

        //... and then pause at 0.0f progression (which is first checkpoint)
        myMove.Pause(0.0f);
    }
    void Update()
    {
        //if the path is stopped...
        if (myMove.tween == null || myMove.tween.IsPlaying())
            return;

        //...and we press up key
        if (CF2Input.GetKeyDown(KeyCode.UpArrow))
        {           
            myMove.Resume();
        }             
    }
    void OnGUI()
    {
        // The info box shows only while the path is paused.
        if (myMove.tween != null && myMove.tween.IsPlaying())
            return;

        //stationary background box        
        GUI.Box(new Rect((Screen.width - 150), (Screen.height/2), 150, 100), string.Empty);

        Rect labelRect = new Rect((Screen.width - 130), (Screen.height / 2) + 10, 110, 90);
        GUI.Label(labelRect, infoText);             
    }
    public void ShowInformation(string text)
    {
        // Shown the next time the path is paused.
        infoText = text;
    }
}
