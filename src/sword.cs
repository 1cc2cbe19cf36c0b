/*
 * Makes a weapon deal one hit per arming. Start finds the owner's Basic_anim on the root, and
 * ready_to_fight, reached by the root's BroadcastMessage, sets the armed flag. The first collision
 * or trigger contact with another Basic_anim root sends takedmg and then disarms every receiver
 * under the owner's root.
 */
using UnityEngine;

 public class sword : MonoBehaviour 
 {
	 public bool ready;
	public Basic_anim action;
	 public Katana kata;

 public Rigidbody rig;
 
 		private void Start ()
		{
        action = gameObject.transform.root.GetComponent<Basic_anim>();
    
		gameObject.layer = 4;
		
		rig = gameObject.GetComponent<Rigidbody>();
		}
        private void Update ()
		{

		}

		private void ready_to_fight(bool read)
		{
			ready = read;
		}

		public void OnCollisionEnter (Collision other)
		{
			// Roots without Basic_anim, and the owner's own root, are ignored, so the blade never
			// damages its wielder.
			if (ready && other.gameObject.transform.root.GetComponent<Basic_anim>() != null && other.gameObject.transform.root.GetComponent<Basic_anim>() != action)   
			{
				other.transform.root.gameObject.SendMessage("takedmg",action,SendMessageOptions.DontRequireReceiver);
				other.transform.root.gameObject.SendMessage("hithere",other,SendMessageOptions.DontRequireReceiver);
				
				gameObject.transform.root.BroadcastMessage("ready_to_fight", false);
				
				GameObject effect = (GameObject)GameObject.Instantiate(easy.me.explosion, other.contacts[0].point, Quaternion.identity);
			 	Destroy(effect, 3f);
				Debug.Log("OnTriggerStay SWORD");
			}
		}

		public void OnTriggerStay (Collider other)
		{
			if (ready && other.gameObject.transform.root.GetComponent<Basic_anim>() != null && other.gameObject.transform.root.GetComponent<Basic_anim>() != action)   
			{
				// Here takedmg goes to the touched collider's own object, not its root as in
				// OnCollisionEnter.
				other.transform.gameObject.SendMessage("takedmg",action,SendMessageOptions.DontRequireReceiver);
				
				gameObject.transform.root.BroadcastMessage("ready_to_fight", false);
			}
		}
}
