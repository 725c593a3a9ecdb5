/*
 * A collectable slot-machine pickup. When the player enters its trigger, it adds the power-up
 * points, opens the JackPotHud panel, starts the spin and hides the model. Init caches the HUD,
 * GameControl and player. ActivateCollectable decides whether the pickup appears.
 */
using UnityEngine;

public class JackPotBehaviour : CollectableBehaviour
{	
	public GameObject[] roletas;
    
    private GameControl gameControl;
    private PlayerBehaviour player;
	public GameObject jackPot;
    public GameObject model;
    public bool forceOn;
    private JackPotHud jackPotHud;
    
	void Awake ()
	{
        if (Application.loadedLevelName.Contains("Level"))
        {
            return;
        }
	}
        
    public override void Init()
    {
		jackPotHud = FindObjectOfType(typeof(JackPotHud)) as JackPotHud;
		
        gameControl = GameObject.FindGameObjectWithTag("GameControl").GetComponent<GameControl>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerBehaviour>();
    
    }
    
    void Start ()
    {
    }
    
    void Update ()
    {
    }
    
    void OnTriggerEnter ( Collider other  )
    {
        if (other.CompareTag ("Player")) 
        {
			gameControl.points += gameControl.powerUpPoints;
			jackPotHud.obj.SetActive(true);
			jackPotHud.SortearPowerUp();
			// The trigger object stays active; only its model is hidden.
			model.SetActive(false);
        }
        
    }
	
	public override void ActivateCollectable()
	{

		// Appears only when no power-up is waiting (or forceOn is set) and the jackpot panel is
		// not already open, so a new spin cannot start over a running one. Appearing also calls
		// PowerUpCollected.
		if((forceOn || !gameControl.powerUpWaiting) && !jackPotHud.obj.activeSelf) {
			gameObject.SetActive(true);
			gameControl.PowerUpCollected();
			model.SetActive(true);
		}
		else
			gameObject.SetActive(false);
			
		
	}
}
