using UnityEngine;
using System.Collections;

namespace SWS
{
    //Emits particles from a child particle system, rotated
    //in the direction this object is facing
	public class PathIndicator : MonoBehaviour 
	{
        //permits fine adjustment of particle direction
	    public float modRotation;
    
        //our particle system
        ParticleSystem pSys;  

	    void Start () 
	    {
            // Needs a ParticleSystem on this object or a child.
            pSys = GetComponentInChildren<ParticleSystem>();
            StartCoroutine("EmitParticles");
	    }

        IEnumerator EmitParticles()
        {
            // The first particle waits until the first frame has finished, so it takes the facing
            // from that frame.
            yield return new WaitForEndOfFrame();

            while(true)
            {
                //rotate particles in the direction we're going 
                float rot = (transform.eulerAngles.y + modRotation) * Mathf.Deg2Rad;
                pSys.startRotation = rot;                
                pSys.Emit(1);

                yield return new WaitForSeconds(0.2f);
            }
        }
    }
}
