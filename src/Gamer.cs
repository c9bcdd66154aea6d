/*
 * Player-side trigger handler. Barrier part colliders report a lane index taken from their tag to
 * the Barrier above them. Gem colliders report their parent object and gem kind to MainControls on
 * the scripts object.
 */
using UnityEngine;

public class Gamer : MonoBehaviour {

    public GameObject scripts;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnCollisionEnter(Collision collision)
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "hit_barrier1" || other.gameObject.tag == "hit_barrier2" || other.gameObject.tag == "hit_barrier3")
        {
            int hitIndex = 0;
            if (other.gameObject.tag == "hit_barrier1")
                hitIndex = 0;
            if (other.gameObject.tag == "hit_barrier2")
                hitIndex = 1;
            if (other.gameObject.tag == "hit_barrier3")
                hitIndex = 2;

            // Going three parents up reaches the row when the tagged collider sits directly under
            // an a_/b_ part, which sits under the row's "0" child.
            other.gameObject.transform.parent.parent.parent.gameObject.GetComponent<Barrier>().barrierPartHit(hitIndex);
        }

        if (other.gameObject.tag == "hit_gem1" || other.gameObject.tag == "hit_gem2")
        {
            EnumGemsType gemType = EnumGemsType.GemsNorm;
            if (other.gameObject.tag == "hit_gem2")
                gemType = EnumGemsType.GemsStar;
            scripts.GetComponent<MainControls>().gemsHitControl(other.gameObject.transform.parent.gameObject, gemType);
        }
    }

    void OnTriggerExit(Collider other)
    {
        
    }

    void OnControllerColliderHit(ControllerColliderHit hit)
    {
    }
}
