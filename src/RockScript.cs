/*
 * Makes a thrown rock alert one nearby enemy. On the first collision it gets the colliders within
 * 7.5 units and calls Enemy_Called with the rock on the first one that carries Enemy_Behaviour.
 * The break stops after one enemy, in OverlapSphere's order. Once blocks repeat alerts during the
 * two seconds before the rock is destroyed.
 */
using UnityEngine;

public class RockScript : MonoBehaviour
{
    private Collider[] R_AlertCols;

    private bool Once = false;

    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
     void OnCollisionEnter (Collision collision)
    {
        if (!Once)
        {
            R_AlertCols = Physics.OverlapSphere(this.gameObject.transform.position, 7.5f);
            foreach (Collider col in R_AlertCols)
            {
                if (col.gameObject.GetComponent<Enemy_Behaviour>() != null)
                {
                    col.gameObject.GetComponent<Enemy_Behaviour>().Enemy_Called(this.gameObject);
                    break;
                }

            }
            Once = true;
            Destroy(this.gameObject, 2f);
        }
    }
    
}
