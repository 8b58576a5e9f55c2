/*
 * Dropped coin that signals each pin it hits, reports the prize box it lands in through
 * OnTokenEnter and then freezes in that box.
 */
using UnityEngine;
using System;

namespace MiniGames
{
    public class Token : MonoBehaviour
    {
        public event Action<Box> OnTokenEnter;

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            // While the collider is on and the coin is almost still, it gets a random push of 0.25
            // left or right so it cannot rest on a pin; disabling the collider on landing ends
            // this.
            if (GetComponent<Collider>().enabled && GetComponent<Rigidbody>().velocity.magnitude < 0.1f)
            {
                GetComponent<Rigidbody>().velocity = Vector3.right * (UnityEngine.Random.Range(0, 100) < 50 ? -0.25f : 0.25f);
                Debug.Log("Velocity add");
            }
        }

        void OnCollisionEnter(Collision col)
        {
            foreach (var contact in col.contacts)
            {
                var c = contact.otherCollider;

                if (c.gameObject.CompareTag("Pin"))
                {
                    var force = (contact.point - transform.position);
                    c.GetComponent<Pin>().PlaySignal();
                    c.GetComponent<AudioSource>().Play();

                    // Pushes only when the contact point is below the centre, driving the coin
                    // away from the pin beneath it.
                    if (force.y < 0)
                        GetComponent<Rigidbody>().AddForce(-force.normalized * 25f);
                }
            }
        }

        void OnTriggerEnter(Collider other)
        {
            var box = other.transform.parent.GetComponent<Box>();

            MonoBehaviour.print(" Token trigger " + other.name + " " + box.price.ToString());
            if (OnTokenEnter != null)
                OnTokenEnter(box);

            // With the collider off the coin cannot trigger again, and Update no longer nudges it.
            GetComponent<Collider>().enabled = false;
            GetComponent<Rigidbody>().useGravity = false;
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            transform.position = other.transform.position;
        }

    }

}
