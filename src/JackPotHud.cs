/*
 * Runs the jackpot reel spin. SortearPowerUp sets every reel spinning, halves the game speed and
 * music pitch, and starts a coroutine chain. The chain stops one reel at a time on a random face
 * and applies that face's reward through Activate. After the last reel, it closes the panel and
 * restores speed, pitch and sound. PlayerDead does the same restore at once and stops the chain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class JackPotHud : MonoBehaviour {
    
    public GameObject[] roletas;
	public GameObject obj;
    
	private AudioGameManager audioManager;
    private GameControl gameControl;
    private PlayerBehaviour player;
    
    /// <summary>
    /// Set true by SortearPowerUp and set false once the last reel has stopped.
    /// </summary>
    [HideInInspector] public bool sorteando;
    // Use this for initialization
	void Awake () {
        
        sorteando = false;
        
        gameControl = GameObject.FindGameObjectWithTag("GameControl").GetComponent<GameControl>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerBehaviour>();
		audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioGameManager>();
	}
	
	// Update is called once per frame
	void Update () {
        
	}
	
	public void PlayerDead() {
		
		StopCoroutine("Sortear");
		obj.SetActive(false);
		Time.timeScale = 1;
		audioManager.bgMusic.pitch = 1;
		audioManager.jackpotSpinning.audio.Stop();
	}
	
    public void SortearPowerUp() {
        for(int i = 0; i < roletas.Length; i++) {
            roletas[i].GetComponent<RotateObjectBehaviour>().speed.z = 5000;   
        }
        
        sorteando = true;
        
        // Started by name so that PlayerDead's StopCoroutine with the same name can stop every
        // step of the chain.
        StartCoroutine("Sortear", 0);
		Time.timeScale = 0.5f;
		audioManager.bgMusic.pitch = 0.5f;
		audioManager.jackpotSpinning.audio.Play();
    }
    
    /// <summary>
    /// Each call stops reel i and then starts a fresh coroutine for i+1, so there is one step per
    /// reel plus a closing step when i equals roletas.Length. WaitForSeconds uses scaled time, so
    /// at timeScale 0.5 each 0.6 s wait lasts about 1.2 real seconds.
    /// </summary>
    IEnumerator Sortear(int i) {
        if(i != roletas.Length){
            yield return new WaitForSeconds(0.6f);
			
			// Reapplies the slow-down after each wait, unless the game has been paused to 0 in the
			// meantime.
			if(Time.timeScale != 0)
				Time.timeScale =0.5f;
			
            roletas[i].GetComponent<RotateObjectBehaviour>().speed.z = 0;  
            
            int rand = UnityEngine.Random.Range(0, 10); 
			
			// Faces 1, 3 and 6 get one reroll. This cuts each of them to 0.1 × 0.3 = 3% and raises
			// each of the other seven faces to 13%.
			if(rand == 6 || rand == 1 || rand == 3)
				rand = UnityEngine.Random.Range(0, 10);
			
            // Ten faces at 36 degrees each cover a full turn; face 7 sets the reel to z = 252.
            roletas[i].transform.localEulerAngles = new Vector3(0,90, rand * 36);   
            
            Activate(rand);      
            
            StartCoroutine("Sortear", i+1);
        }
        else if(i == roletas.Length){
            yield return new WaitForSeconds(0.5f);
            obj.SetActive(false);
			Time.timeScale = 1;
			
			audioManager.bgMusic.pitch = 1;
            sorteando = false;
			audioManager.jackpotSpinning.audio.Stop();
        }
        
    }
    
    /// <summary>
    /// face is the face index 0 to 9 passed from Sortear. Faces 4 and 8 award nothing, and faces 0
    /// and 6 each give 100 coins.
    /// </summary>
    void Activate(int face){
		switch(face) {
		case 7:
			audioManager.jackpotFx.audio.PlayOneShot(audioManager.yes);
			gameControl.StartDoubleCoins();
			break;
		case 1:
			
			audioManager.jackpotFx.audio.PlayOneShot(audioManager.yes);
			// The gift is granted only if it has not already been collected; otherwise this face
			// gives just the sound.
			if(!ApplicationController.instance.CheckGiftCollect()) {
				Debug.Log("gift collected!");
				ApplicationController.instance.GiftCollect();
				gameControl.eggCollected = true;
			}
			break;
		case 5:
			audioManager.jackpotFx.audio.PlayOneShot(audioManager.yes);
			gameControl.StartMagnet();
			break;	
		case 4:
			audioManager.jackpotFx.audio.PlayOneShot(audioManager.no);
			break;
		case 3:
			audioManager.jackpotFx.audio.PlayOneShot(audioManager.yes);
			// The thunder count rises by one unless it is exactly 6.
			if(ApplicationController.instance.GetRaioPowerUp() != 6)
				ApplicationController.instance.SetRaioPowerUp(ApplicationController.instance.GetRaioPowerUp() + 1);
			break;
		case 2:
			audioManager.jackpotFx.audio.PlayOneShot(audioManager.yes);
			if(!gameControl.onKite)
				gameControl.StartKite();
			break;
		case 6:
			audioManager.jackpotFx.audio.PlayOneShot(audioManager.yes);
			player.coinsCount += 100;
			break;
		case 0:
			audioManager.jackpotFx.audio.PlayOneShot(audioManager.yes);
			player.coinsCount += 100;
			break;	
		case 8:
			audioManager.jackpotFx.audio.PlayOneShot(audioManager.no);
			break;
		case 9:
			audioManager.jackpotFx.audio.PlayOneShot(audioManager.yes);
			gameControl.StartSpeedup();
			break;
		}
	}
}
