/*
 * A kite power-up collectable. Init caches GameControl, and ActivateCollectable shows the pickup
 * only when no power-up is waiting, unless forceOn is set. When the player touches it, it adds
 * power-up points, hides the model and starts the kite on GameControl.
 */
using UnityEngine;

public class KiteBehaviour : CollectableBehaviour
{	
    public GameObject model;
    private bool onKite;
    
    private GameControl gameControl;
    
    public bool forceOn;
    
    private float tmp;
    private int i;
    
    
	void Awake ()
	{
        i = 0;
        if (Application.loadedLevelName.Contains("Level"))
        {
            return;
        }
	}
        
    public override void Init()
    {
        gameControl = GameObject.FindGameObjectWithTag("GameControl").GetComponent<GameControl>();
    
    }
    
    void Start ()
    {
    }
    
    void Update ()
    {
    }
    
    void OnTriggerEnter ( Collider other  )
    {
        if (other.gameObject.CompareTag ("Player")) 
        {
            gameControl.points += gameControl.powerUpPoints;
			
			model.SetActive(false);
			gameControl.StartKite();
        }
        
    }
    
    public override void ActivateCollectable()
    {
		if(forceOn || !gameControl.powerUpWaiting) {
			// Showing the pickup also calls PowerUpCollected on GameControl.
			gameControl.PowerUpCollected();
        	gameObject.SetActive(true);
			model.SetActive(true);
		}
		else
			gameObject.SetActive(false);

     
       
    }
    
    
    
}
