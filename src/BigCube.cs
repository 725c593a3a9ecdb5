/*
 * Pushes the object back to its starting scale whenever its scale vector grows longer than at
 * start.
 */
using UnityEngine;

public class BigCube : MonoBehaviour
{
    private Vector3 startScale;


    void Start()
    {
        startScale = transform.localScale;
    }
	
    void Update()
    {
        if (transform.localScale.sqrMagnitude > startScale.sqrMagnitude)
        {
            transform.localScale = startScale;
        }
    }
}
