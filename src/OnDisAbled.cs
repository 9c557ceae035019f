using UnityEngine;

public class OnDisAbled : MonoBehaviour
{
    public GameObject[] soldiersOn;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Whenever this object is disabled, every listed soldier is turned back on. A null entry would
    /// throw.
    /// </summary>
    void OnDisable()
    {
        for (int i = 0; i < soldiersOn.Length; i++)
        {
            soldiersOn[i].gameObject.SetActive(true);
        }
    }
}
