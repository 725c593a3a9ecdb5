/*
 * Describes one reusable level block: its difficulty, theme and role, its child pieces ordered
 * along local z, and every collectable beneath it. WakeUp gathers and caches these once. Init
 * calls WakeUp only if that has not happened yet, then finds GameControl and resets the
 * collectables. GetHookPosition uses the cached piece count to give the z where the block ends.
 * When an obstacle block is loaded directly in a scene whose name contains "Level", it stores that
 * scene name and switches to GameScene.
 */
using UnityEngine;
using System.Collections;
using TouchScript.Gestures;

public class Block : MonoBehaviour
{
    public enum Dificulty {easy, hard, boost, initial}
    public enum Theme {SkatePark, City, Beach, Transition}
    public enum Context {Decoration, Obstacle};

    public Dificulty dificulty;
    public Theme theme;
    public Context context;
    public int id;
    public GameObject extraDecoration;

    int numberOfPieces;
    Transform[] pieces;
    int activeIndex;
    [HideInInspector]
    public Transform myTransform;
    System.Collections.ArrayList collectables;
    GameControl gameControl;

    public float pieceSize = 10;
    
    void Awake()
    {
        // Decoration blocks stay in such a scene untouched; any other context stores the scene
        // name in ApplicationController before GameScene loads.
        if(Application.loadedLevelName.Contains("Level"))
        {
            if(context != Context.Decoration)
            {
              ApplicationController.levelBlockTest = Application.loadedLevelName;
              Debug.Log("Testing: " + ApplicationController.levelBlockTest);
              Application.LoadLevel("GameScene");
            }

            return;
        }        
    }

    /// <summary>
    /// A non-null collectables list afterwards marks the block as woken, which Init checks.
    /// </summary>
    public void WakeUp(){
        collectables = new ArrayList();

        // Only direct children are searched, and the first one named ExtraDecoration wins; if none
        // matches, the inspector value is kept.
        foreach (Transform tr in this.transform) {
            if (tr.name == "ExtraDecoration") {
                extraDecoration = tr.gameObject;
                break;
            }
        }

        myTransform = transform;
        numberOfPieces = CountPieces ();
        pieces = new Transform[numberOfPieces];
        foreach (Transform child in transform) {
            if(child.GetComponent<BlockPiece>() != null)
            {
                Vector3 vDist = child.transform.localPosition;
                // Each piece's slot is its local z divided by pieceSize, so z 20 with pieceSize 10
                // goes to index 2; pieces are expected at 0, 10, 20 and so on, one per slot.
                int index = (int)(vDist.z / pieceSize);
                pieces[index] = child;
            }
        }

        foreach(Transform child in transform)
        {
            CollectableBehaviour coll = child.GetComponent<CollectableBehaviour>();
            if(coll != null && !collectables.Contains(coll))
            {
                collectables.Add(coll);
            }
        }

        // This second pass covers all descendants, inactive ones included, to pick up nested
        // collectables; Contains keeps direct children from being listed twice.
        foreach (Transform tr in transform.GetComponentsInChildren<Transform>(true))
        {
            CollectableBehaviour coll = tr.GetComponent<CollectableBehaviour>();
            if(coll != null && !collectables.Contains(coll))
            {
                collectables.Add(coll);
            }
        }

        numberOfPieces = pieces.Length;
    }

    public void Init()
    {
        // Blocks built by BlocksManager are already woken there, so this only runs for blocks that
        // were not.
        if (collectables == null) //If not asleep awake
        {
           WakeUp();
        }

        // Requires an object tagged GameControl in the scene.
        gameControl = GameObject.FindGameObjectWithTag("GameControl").GetComponent<GameControl>();
        InitCollectables();
    }
    
    void Start()
    {
    }
    
    void Update()
    {
    }

    int CountPieces()
    {
        int count = 0;
        foreach(Transform child in transform)
        {
            if(child.GetComponent<BlockPiece>() != null)
            {
                count++;
            }
        }
        return count;
    }

    public void InitCollectables()
    {
        foreach (CollectableBehaviour col in collectables)
        {
            col.Init();
        }
    }

    public void ActivateCollectables()
    {
        foreach (CollectableBehaviour col in collectables)
        {
            col.ActivateCollectable();
        }
    }

    public float GetHookPosition(){
        // Example: a block at local z 30 with 3 pieces of size 10 returns 30 + 10 * 3 = 60.
        return transform.localPosition.z + (pieceSize * numberOfPieces);
    }
}
