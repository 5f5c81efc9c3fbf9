/*
 * While the left mouse button is held, spins this object about Y by the horizontal pointer
 * movement times speed.
 */
using UnityEngine;

public class rotator : MonoBehaviour
{

    float rotationX;
    public float speed = 1000;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            
            rotationX = Input.GetAxis("Mouse X");

            transform.Rotate(new Vector3(0, rotationX, 0) * speed * Time.deltaTime);

        }

    }


}
