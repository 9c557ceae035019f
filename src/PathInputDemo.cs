using UnityEngine;
using SWS;
using DG.Tweening;
using ControlFreak2;

//In addition to the information given in CameraInputDemo.cs script,
//this script deals with possible player input

[RequireComponent(typeof (splineMove))]
public class PathInputDemo : MonoBehaviour
{    
    public float progress;
    private splineMove move;
    private Animator animator;

    public float speedMultiplier = 10.0f;

    void Start()
    {
        animator = GetComponent<Animator>();
        move = GetComponent<splineMove>();       

        //after initializing, we tell the path to move and instantly pause it
        move.StartMove();
        move.Pause(0.0f);

        //set current progress to 0 (in terms of "tween.fullposition")
        progress = 0.0f;
    }
    void Update()
    {
        //adapt progress with delta to walking speed
        float delta = speedMultiplier / 100.0f;
        // progress is kept in tween time, within 0 and this duration.
        float duration = move.tween.Duration();

        //if pressing right           
        if (CF2Input.GetKey(KeyCode.RightArrow))
        {
            // With speedMultiplier 10, delta is 0.1, so holding the key moves 1 second of tween
            // per second.
            progress += (Time.deltaTime*10.0f)*delta;                      
            progress = Mathf.Clamp(progress, 0.0f, duration);
            move.tween.fullPosition = progress;
        }            
        
        //if left       
        if (CF2Input.GetKey(KeyCode.LeftArrow))
        {            
            progress -= (Time.deltaTime * 10.0f) * delta;                       
            progress = Mathf.Clamp(progress, 0.0f, duration);
            move.tween.fullPosition = progress;            
        }

        // Holding both keys cancels the movement. Speed is zeroed at either end, so the walk
        // animation stops at the path limits.
        if ((CF2Input.GetKey(KeyCode.RightArrow) || CF2Input.GetKey(KeyCode.LeftArrow))
            && progress != 0.0f && progress != duration)
        {
            animator.SetFloat("Speed", move.speed);
        } else
            animator.SetFloat("Speed", 0.0f);
    }
    void LateUpdate()
    {
        // Adds 180 degrees of yaw in every frame the key is held, after Update has run.
        if (CF2Input.GetKey(KeyCode.LeftArrow))
        {
            Vector3 euler = transform.localEulerAngles;
            euler.y += 180;
            transform.localEulerAngles = euler;
        }
    }
}
