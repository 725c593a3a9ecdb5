/*
 * Singleton that loads every prefab under Resources/Blocks/Obstacles and
 * Resources/Blocks/Decoration. It keeps one woken, inactive copy of each as a child in blocks, and
 * survives scene loads. The instance property finds an existing manager or creates one.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class BlocksManager : MonoBehaviour
{	
    public ArrayList blocks;

    private static BlocksManager _instance = null;

    /// <summary>
    /// The first access searches the scene and builds an AUTO BlocksManager container only if none
    /// exists; adding the component runs its Awake, so blocks are loaded before the getter returns.
    /// </summary>
    public static BlocksManager instance
	{
		get {
			if (_instance == null) {
				
				_instance = FindObjectOfType(typeof(BlocksManager)) as BlocksManager;
				
				if (_instance == null) {
					
					GameObject container = new GameObject();
					container.transform.position = Vector3.zero;
					container.name = "AUTO BlocksManager";
					
					_instance = container.AddComponent<BlocksManager>();
					
					if (_instance == null ) {
						Debug.LogWarning("BlocksManager Class was NOT instantiate!!");
					} else {
						Debug.Log("BlocksManager Class was AUTO instantiate!!");
					}
				}
			}
			
			return _instance;
		}
	}
    void Awake()
    {
        blocks = new ArrayList();

        Object [] blocksLeveis, blocksTensos;

        blocksLeveis = Resources.LoadAll("Blocks/Obstacles", typeof(GameObject));
        blocksTensos = Resources.LoadAll("Blocks/Decoration", typeof(GameObject));

        // Union drops prefabs found in both folders, so each one is copied once.
        Object [] blockPrefabs = blocksLeveis.Union(blocksTensos).ToArray();

        foreach(GameObject bloco in blockPrefabs)
        {
            GameObject blockCopy = Instantiate(bloco) as GameObject;

            // Waking here lets Block.Init skip WakeUp later, because collectables is already set.
            blockCopy.GetComponent<Block>().WakeUp();
            blockCopy.transform.parent = transform;
            // Renaming removes Unity's (Clone) suffix so each copy keeps its prefab name.
            blockCopy.name = bloco.name;
            blockCopy.gameObject.SetActive(false);

            blockCopy.isStatic = true;

            blocks.Add(blockCopy);
        }

        //Doesn't destroy this object between scenes
        DontDestroyOnLoad (transform.gameObject);
    }

    void OnLevelWasLoaded(int level){
        // After any scene load except build index 4, every block is hidden.
        if(level != 4)
        {
            foreach(GameObject bloco in blocks)
            {
                bloco.gameObject.SetActive(false);
            }
        }
    }
    
	void Start ()
    {
	
		
	}
	
	void Update ()
    {
	
		
	}
}
