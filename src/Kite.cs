/*
 * Finds the object tagged Player and the GameControl component by tag at start and keeps them in
 * public fields. Its trigger handler only tests for a BlockKite collider.
 */
using UnityEngine;
using UnityEngine.UI;

public class Kite : MonoBehaviour {
	
    public GameObject player;
    public GameControl gameControl;
    
	// Use this for initialization
	void Start () {
        player = GameObject.FindGameObjectWithTag("Player");
        gameControl = GameObject.FindGameObjectWithTag("GameControl").GetComponent<GameControl>();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    
    void OnTriggerEnter( Collider c) {
        if(c.CompareTag("BlockKite"))
        {
        }

            
        
    }

}
