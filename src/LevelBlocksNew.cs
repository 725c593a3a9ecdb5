/*
 * Runs an endless track of reusable Block children, drawn from this object and, unless levelStar
 * is set, from BlocksManager's children. Awake counts the matching blocks, sizes the easy, hard
 * and initial arrays and fills them, and each block's id becomes its index in its own array. Each
 * frame, Update moves the active blocks, recycles at most one that has passed
 * removeBlocksDistance, and chains at most one new block to the last block's hook. Two index sets
 * hold the easy and hard ids that are free to place. Ids leave a set when placed and return when
 * recycled, and only if their theme still matches, so a block is not reused while it is on the
 * track.
 */
using UnityEngine;

using System;

using System.Collections;

using System.Collections.Generic;

using System.Linq;



public class LevelBlocksNew : MonoBehaviour {



	public Block.Context levelType; 



	public Block.Theme currentTheme;

	public Block transitionBlock;

	Block LastTrackBlock;



	Block[] easyBlocks;

	Block[] downhillBlocks;

	Block[] hardBlocks;

	Block[] initialBlocks;

	Block boostBlock;



	public int maxActiveBlocks;

	float lvl_speed;

	public float offset_x;

	public ArrayList activeBlocks;

	public ArrayList waitingBlocks;



	Vector3 awayPosition;

	Vector3 blockPosition;



	int boost;

	int hardBlocksCount;

	int easyBlocksCount;

	int initialBlocksCount;



	Block testBlock;



	public float hardProbability;



	GameControl gameControl;



	bool boosted;



	public bool levelStar;



	public DebugBlocks debugBlocksHud;

	public bool debugBlocks;



	public float blockWaitTime;



	HashSet<int> availableHardIndexes;

	HashSet<int> availableEasyIndexes;





	

	/// <summary>
	/// CountBlocks must run before SetBlockList because the arrays are sized from its counts. Both
	/// use the same context, non-Transition filter, so every slot gets filled.
	/// </summary>
	void Awake(){



		boosted = false;

		gameControl = GameObject.FindGameObjectWithTag ("GameControl").GetComponent<GameControl> ();

		boost = ApplicationController.instance.GetRaioPowerUp ();

		UnityEngine.Random.seed = (int)DateTime.Now.Ticks;

		activeBlocks = new ArrayList (maxActiveBlocks);

		// The speed is stored negated so that translating by it moves the blocks along negative z.
		lvl_speed = -GameObject.FindGameObjectWithTag ("GameControl").GetComponent<GameControl> ().gameStartSpeed;

		awayPosition = new Vector3 (200, 0, 0);

		LastTrackBlock = null;

		CountBlocks ();

		SetBlockList ();

	

	}



	/// <summary>
	/// A hardProbability of 0 makes ChooseBlocks pick easy blocks almost every time in downhill
	/// mode, and 1 picks hard ones whenever any are free.
	/// </summary>
	void Start(){

		if (gameControl.isDownHillMode)

		{

			hardProbability=0;



		}

		else

		{
			hardProbability =1;

		}

		

		// The boost block, when owned, goes first so that the run opens on it. Otherwise it is
		// parked at awayPosition.
		if ((!levelStar) && (boost > 0))

			SetBlock (boostBlock);



		else if (boostBlock != null) {

			boostBlock.transform.localPosition = awayPosition;

		}




		// This limits the pools to currentTheme before any themed block is drawn.
		UpdateBlockIndexes();



		if ((!levelStar) && (boost == 0)) {

			initialBlocks[UnityEngine.Random.Range(0, initialBlocks.Length)].gameObject.SetActive(false);

			SetBlock (initialBlocks[UnityEngine.Random.Range(0, initialBlocks.Length)]);



		}

		// The test block is placed on the track and removed from its pool, so it cannot be drawn
		// again while it is active.
		if (testBlock != null) {

			SetBlock(testBlock);
			if (testBlock.dificulty == Block.Dificulty.hard)
				availableHardIndexes.Remove(testBlock.id);
			else if (testBlock.dificulty == Block.Dificulty.easy)
				availableEasyIndexes.Remove(testBlock.id);

		}



		if (levelStar){
			SetBlock (initialBlocks [UnityEngine.Random.Range (0, initialBlocks.Length)]);
		}

	}



	void Update(){



		// The order matters: blocks move first, then the passed block is recycled, then new blocks
		// are chained. The new speed only takes effect on the next frame.
		if ((!gameControl.gameEnded) && (!gameControl.startScene)) {



			if ((!levelStar) && (!boosted) && (boost > 0)) {

				gameControl.StartBoost ();

				boosted = true;

			}



			TranslateBlocks ();

			CleanBlocks ();



			ChooseBlocks ();



			lvl_speed = -gameControl.actualSpeed;

		}  

	}



	/// <summary>
	/// Counts easy, hard and initial blocks that match levelType and are not Transition-themed.
	/// Boost blocks are not counted because they are not stored in arrays. While scanning
	/// BlocksManager, a block whose name equals ApplicationController.levelBlockTest becomes
	/// testBlock.
	/// </summary>
	void CountBlocks(){

		Debug.Log("level for test: "+ApplicationController.levelBlockTest);

		easyBlocksCount = 0;

		hardBlocksCount = 0;

		initialBlocksCount=0;



		foreach (Transform t in transform) {

			Block b = t.GetComponent<Block>();

			if (b != null) {

				if (b.theme != Block.Theme.Transition && b.context == levelType ) {

					if (b.dificulty == Block.Dificulty.easy)

						easyBlocksCount++;



					else if (b.dificulty == Block.Dificulty.hard){

						hardBlocksCount++;

					}



					else if (b.dificulty == Block.Dificulty.initial){

						initialBlocksCount++;

					}



				}

			}



		}

		
		if (!levelStar){

		foreach (Transform t in BlocksManager.instance.transform) {

				Block b = t.GetComponent<Block>();

				if (b != null) {

					if (b.theme != Block.Theme.Transition && b.context == levelType ) {

						if (b.dificulty == Block.Dificulty.easy)

							easyBlocksCount++;

						else if (b.dificulty == Block.Dificulty.hard){

							hardBlocksCount++;

						}

						

						else if (b.dificulty == Block.Dificulty.initial){

							initialBlocksCount++;

						}

						if(b.name.Equals(ApplicationController.levelBlockTest))

						{

							Debug.Log("Testing!");

							testBlock = b;

						}





					}

				}

				

			}
		}

	}



	/// <summary>
	/// Fills the arrays sized by CountBlocks, using separate running counters that become each
	/// block's id. Init is called on every child Block, including ones of other contexts, and every
	/// Transition-themed block is deactivated and marked static.
	/// </summary>
	void SetBlockList ()

	{

		int hardBlockCount = 0;

		int easyBlockCount = 0;

		int initialBlockCount = 0;

		easyBlocks = new Block[easyBlocksCount];

		hardBlocks = new Block[hardBlocksCount];

		initialBlocks = new Block[initialBlocksCount];

	availableEasyIndexes = new HashSet<int>();

	availableHardIndexes = new HashSet<int>();

		

		foreach (Transform t in transform) {

			Block block = t.GetComponent<Block> ();

			if (block != null) {

				if ((block.context == levelType) && block.theme != Block.Theme.Transition) {

					if (block.dificulty == Block.Dificulty.initial){

						AddBlock(initialBlocks, initialBlockCount, block);

						initialBlockCount++;

					}

					else if (block.dificulty == Block.Dificulty.boost) {

						boostBlock = block;

						boostBlock.gameObject.SetActive (false);

						boostBlock.gameObject.isStatic = true;

					}

					// Add Block To easyBlocks or HardBlocks list according to dificult, other they are discarted

					else if (block.dificulty == Block.Dificulty.easy) {

						AddBlock (easyBlocks, easyBlockCount, block);
						availableEasyIndexes.Add(block.id);
						easyBlockCount++;


						
					} else if (block.dificulty == Block.Dificulty.hard) {
						AddBlock (hardBlocks, hardBlockCount, block);
						availableHardIndexes.Add(block.id);
						hardBlockCount++;

					}

				}

					

				block.Init ();



				if (block.theme == Block.Theme.Transition) {

					block.gameObject.SetActive (false);

					block.gameObject.isStatic = true;

				}

			}





			}
		
		if (!levelStar){

		foreach (Transform t in BlocksManager.instance.transform) {
				
				Block block = t.GetComponent<Block> ();
				
				if (block != null) {
					
					if ((block.context == levelType) && block.theme != Block.Theme.Transition) {
						
						if (block.dificulty == Block.Dificulty.initial){
							
							AddBlock(initialBlocks, initialBlockCount, block);
							
							initialBlockCount++;
						
						}
						else if (block.dificulty == Block.Dificulty.boost) {
							
							boostBlock = block;
							
							boostBlock.gameObject.SetActive (false);
								
							boostBlock.gameObject.isStatic = true;
						}
						// Add Block To easyBlocks or HardBlocks list according to dificult, other they are discarted
						else if (block.dificulty == Block.Dificulty.easy) {
							
							AddBlock (easyBlocks, easyBlockCount, block);
							availableEasyIndexes.Add(block.id);	
							easyBlockCount++;
							
							
						} else if (block.dificulty == Block.Dificulty.hard) {
							AddBlock (hardBlocks, hardBlockCount, block);
							availableHardIndexes.Add(block.id);
							hardBlockCount++;
							
						}
						
					}
					
					
					
					block.Init ();
					
					
					
					if (block.theme == Block.Theme.Transition) {
						
						block.gameObject.SetActive (false);
						
						block.gameObject.isStatic = true;
					}

				
			}

				
			}
		}




		}



	 /// <summary>
	 /// Sets id equal to the array slot. ChooseBlocks relies on this when it uses an id taken from
	 /// a pool directly as an array index.
	 /// </summary>
	 void AddBlock (Block[] blocks, int index, Block b)

	{

		b.id = index;

		b.gameObject.SetActive (false);

		b.gameObject.isStatic = true;

		blocks[index] = b;



	}



	void TranslateBlocks(){

		foreach (Block b in activeBlocks) {

			b.myTransform.Translate (0, 0, (lvl_speed * Time.deltaTime));



		}

	}



	/// <summary>
	/// Activates the block, re-arms its collectables, and places it at z = 0 if it is the first
	/// block. Otherwise it is placed at the previous block's hook position, which joins the blocks
	/// end to end.
	/// </summary>
	void SetBlock(Block block){



		activeBlocks.Add (block);

		block.gameObject.SetActive (true);
		block.ActivateCollectables ();



		if (LastTrackBlock == null) {

			blockPosition.Set(offset_x,0,0);

			block.myTransform.localPosition= blockPosition;



		} else {

			blockPosition.Set(offset_x, 0, LastTrackBlock.GetHookPosition());

			block.myTransform.localPosition=blockPosition;				

		}


		LastTrackBlock = block;





	}



    void ChooseBlocks(){
		int blockIndex;


	    // New blocks are added only while the track end is closer than maxActiveBlocks * 10; for
	    // example, 5 gives 50 units. At most one block is added per frame.
	    if (LastTrackBlock.GetHookPosition() < maxActiveBlocks * 10)

		{

			// On a theme change, the transition block is placed first and the pools are rebuilt
			// for the new theme. Drawing resumes on the next frame.
			if(currentTheme != gameControl.currentTheme)

			{

				currentTheme = gameControl.currentTheme;

				SetBlock(transitionBlock);

				UpdateBlockIndexes();

			}

			else{

				// Efective choosing
				if (UnityEngine.Random.value > hardProbability || availableHardIndexes.Count == 0)
				{
					// ElementAt picks a uniformly random free id, and that id doubles as the array
					// index.
					blockIndex = availableEasyIndexes.ElementAt(UnityEngine.Random.Range(0,availableEasyIndexes.Count));
					SetBlock (easyBlocks[blockIndex]);
					availableEasyIndexes.Remove(easyBlocks[blockIndex].id);
				}
				else
				{
					blockIndex = availableHardIndexes.ElementAt(UnityEngine.Random.Range(0,availableHardIndexes.Count));
					SetBlock (hardBlocks[blockIndex]);
					availableHardIndexes.Remove(hardBlocks[blockIndex].id);
				}
			}

		}

			

	}


	
	bool checkActiveBlock(Block block){

		return block.gameObject.activeSelf;
	}


	/// <summary>
	/// Recycles the first active block whose hook has reached removeBlocksDistance. The break right
	/// after RemoveAt keeps the enumeration from continuing over the changed list, so at most one
	/// block is removed per frame.
	/// </summary>
	void CleanBlocks(){

		foreach (Block b in activeBlocks) {

			if (b.GetHookPosition () <= gameControl.removeBlocksDistance) {



				if(debugBlocksHud !=null)

				debugBlocksHud.lastBlockGui.text = "Last: " + b.gameObject.name;



				activeBlocks.RemoveAt(activeBlocks.IndexOf(b));


				// Ids from an outgoing theme are not returned, so old-theme blocks are never drawn
				// again after a transition. Initial, boost and transition blocks never return to a
				// pool either.
				if(b.theme == currentTheme)
				{

					if (b.dificulty == Block.Dificulty.hard)
					{
						availableHardIndexes.Add(b.id);
					}
					else if(b.dificulty == Block.Dificulty.easy)
					{
						availableEasyIndexes.Add(b.id);
					}

				}






				b.gameObject.transform.localPosition = awayPosition;

				b.gameObject.SetActive(false);

				if(debugBlocks)

				{

				debugBlocksHud.activeBlocks.text="Cur: ";



				foreach(Block bAct in activeBlocks)

				{

					debugBlocksHud.activeBlocks.text+= bAct.gameObject.name+" - ";

				}
				}





				break;
			}
		}
	}



	/// <summary>
	/// Parks and deactivates every active block, then empties the list. It does not refill the
	/// pools.
	/// </summary>
	void CleanAllActiveBlocks(){



		foreach (Block b in activeBlocks) {


					
					b.gameObject.transform.localPosition = awayPosition;
					
					b.gameObject.SetActive(false);
	
		
		
		}
		activeBlocks.Clear ();

	}

	
	/// <summary>
	/// Rebuilds both pools from scratch with the blocks of currentTheme. With levelStar set, blocks
	/// of every theme are included.
	/// </summary>
	void UpdateBlockIndexes()

	{
		availableHardIndexes.Clear();
		availableEasyIndexes.Clear();

	

		for (int i=0; i< hardBlocks.Count(); i++)
		{
			if(hardBlocks[i].theme == currentTheme || levelStar)
			{
				availableHardIndexes.Add(hardBlocks[i].id);
			}
		}
		
		for (int i=0; i< easyBlocks.Count(); i++)
		{
			if(easyBlocks[i].theme == currentTheme || levelStar)
			{
				availableEasyIndexes.Add(easyBlocks[i].id);
			}
		}



		

	}



	IEnumerator WaitTime() 

	{

		yield return new WaitForSeconds(blockWaitTime);



		if (waitingBlocks.Count > 0) {

			waitingBlocks.RemoveAt (0);     //used as a semaphor

		}

		

		StartCoroutine ("WaitTime");



	}

}
