/*
 * Keeps pools of pre-built zombie objects, takes them out to spawn at a left or right spawn point
 * and returns them when they are done. Start fills one pool per zombie type. Update counts down a
 * timer and calls Spawn with a type from newZombie and a random side. Spawn takes an object from
 * the matching pool, places it, records it in a static per-side list and raises shared counters
 * that cap each type and unlock new types and faster spawns. Other scripts report deaths through
 * DeleteFromList, DeletedZombie, DeleteSpecial and AddBackToList, and Reset puts everything back
 * to its starting state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Manager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so the static helpers that go through it (DestroyObjectPool, Reset) need
    /// this component's Start to have run first.
    /// </summary>
    public static Manager Instance;
    /// <summary>
    /// When true, Update skips timed spawning and instead spawns one zombie of a chosen type for
    /// each key 1 to 6 pressed.
    /// </summary>
    public bool debug;

    public Transform leftSpawn, rightSpawn;//spawn points
    public Transform ListFolder;

    /// <summary>
    /// Zombie and Crawler each need at least two entries, because Start reads indices 0 and 1 of
    /// both.
    /// </summary>
    [Header("Models Prefabs")]
    public GameObject[] Zombie;
    public GameObject Medium;
    public GameObject[] Crawler;
    public GameObject Heavy;
    public GameObject Jumper;
    public GameObject Reviver;

    /// <summary>
    /// Static, so these lists belong to the class rather than one instance. Every spawn adds to one
    /// of them, and the kill, freeze and reset helpers walk both.
    /// </summary>
    public static List<Transform> ListOfEnemiesLeft = new List<Transform>();
    public static List<Transform> ListOfEnemiesRight = new List<Transform>();

    /// <summary>
    /// resetSpawn is the value Reset writes back into maxSpawnTime.
    /// </summary>
    [Header("Info", order = 0)]
    public float resetSpawn = 1.5f;
    public int resetOnScene = 10;
    /// <summary>
    /// Counts down in Update. Its starting value is the delay before the first spawn, and after
    /// each spawn it is set to maxSpawnTime.
    /// </summary>
    public float spawnTime = 5;//The time between Spawns
    /// <summary>
    /// Each difficulty step in DifUp lowers this by 10 percent, so spawns come closer together as
    /// the game goes on.
    /// </summary>
    public float maxSpawnTime = 1.5f;//Max spawn time
    /// <summary>
    /// While zombiesOnScene is below this, the timer runs. Start also uses it to size the normal
    /// pool.
    /// </summary>
    public int maxZombiesOnScene = 10;//Max zombie allowed at the same time on the scene
    /// <summary>
    /// Turning this off pauses timed spawning without stopping the game-over check.
    /// </summary>
    public bool Spawning = true;

    [Space(order = 1)]
    public List<GameObject> NormalZs;

    /// <summary>
    /// Each special type follows the same pattern: a flag set by Spawn once enough zombies have
    /// appeared, a cap, a live counter that Spawn raises and DeleteSpecial lowers, and a pool of
    /// inactive objects.
    /// </summary>
    [Header("Medium", order = 0)]
    public bool spawnMediums; //can we spawn it yet
    public int maxMediums = 2; 
    public int Mediums;
    public List<GameObject> MediumsZs;

    [Header("Crawler", order = 0)]
    public bool spawnCrawler; //can we spawn it yet
    public int maxCrawler = 2;
    public int Crawlers;
    public List<GameObject> CrawlersZs;

    [Header("Heavy", order = 0)]
    public bool spawnHeavy; //can we spawn it yet
    public int maxHeavies = 3;
    public int Heavies;
    public List<GameObject> HeaviesZs;

    [Header("Jumper", order = 0)]
    public bool spawnJumper; //can we spawn it yet
    public int maxJumpers = 2;
    public int Jumpers;
    public List<GameObject> JumpersZs;

    [Header("Reviver", order = 0)]
    public bool spawnReviver; //can we spawn it yet
    public int maxRevivers = 2;
    public int Revivers;
    public List<GameObject> ReviversZs;

    /// <summary>
    /// Raised by Spawn, lowered by DeletedZombie, and overwritten by GetActiveZombies with a fresh
    /// count of living enemies.
    /// </summary>
    public int zombiesOnScene; // zombies spawned in the scene

    /// <summary>
    /// Total spawns since the last Reset. Spawn compares it against fixed thresholds to raise
    /// difficulty and unlock types.
    /// </summary>
    public int zSpanwed;

    /// <summary>
    /// Keeps the periodic recount from being scheduled again on every frame while the scene is
    /// full.
    /// </summary>
    bool invoked;

    private void Start()
    {
        Instance = this;
        Resources.LoadAll("Characters");

        #region Pool, Spawner etc

        // Each crawler prefab gets maxCrawler copies, so with the default of 2 the pool holds 4.
        // The shuffle mixes the two prefabs so they are handed out in random order.
        CrawlersZs = PoolSystem(maxCrawler, Crawler[0], CrawlersZs, ListFolder);
        CrawlersZs = PoolSystem(maxCrawler, Crawler[1], CrawlersZs, ListFolder);
        // ShuffleList empties the list it is given and returns a new one, so the result must be
        // assigned back.
        CrawlersZs = ShuffleList(CrawlersZs);

        // Special pools hold two more than their cap. With defaults that is 5 heavies and 4
        // jumpers, revivers and mediums.
        HeaviesZs = PoolSystem(maxHeavies + 2, Heavy, HeaviesZs, ListFolder);
        JumpersZs = PoolSystem(maxJumpers + 2, Jumper, JumpersZs, ListFolder);
        ReviversZs = PoolSystem(maxRevivers + 2, Reviver, ReviversZs, ListFolder);

        // Integer division gives each of the two normal prefabs half the scene cap: 5 each for the
        // default of 10. An odd cap such as 11 still gives 5 and 5.
        NormalZs = PoolSystem(maxZombiesOnScene/2, Zombie[0], NormalZs, ListFolder);
        NormalZs = PoolSystem(maxZombiesOnScene / 2, Zombie[1], NormalZs, ListFolder);

        MediumsZs = PoolSystem(maxMediums + 2, Medium, MediumsZs, ListFolder);

        NormalZs = ShuffleList(NormalZs);

        #endregion
    }


    void Update()
    {
        if (!debug)
        {
            if (Menu.GameStarted)
            {
                if (Spawning)
                {
                    if (zombiesOnScene < maxZombiesOnScene)
                    {
                        // The timer only runs while the scene is below its cap, so time spent at
                        // the cap does not build up extra spawns.
                        spawnTime -= 1 * Time.deltaTime;

                        if (spawnTime <= 0)
                        {
                            // Unity's integer Random.Range leaves out its upper bound, so this
                            // yields 1 or 2, which is cast to a side.
                            var num = Random.Range(1, 3);
                            var zm = (side)num;

                            Spawn(newZombie(), zm);
                            // Resetting to maxSpawnTime rather than to the starting spawnTime
                            // means DifUp's reductions take effect from the next interval.
                            spawnTime = maxSpawnTime;
                        }
                    }
                    else if (zombiesOnScene == maxZombiesOnScene)
                    {
                        // Once the scene is full, a recount of living enemies runs after 2 seconds
                        // and then every 30 seconds. When it finds fewer than the cap,
                        // zombiesOnScene drops and the timer above starts again.
                        if (!invoked)
                        {
                            InvokeRepeating("GetActiveZombies", 2, 30);
                            invoked = true;
                        }
                    }
                }
            }

            if (Menu.GameOver)
            {
                // Cancels every pending Invoke on this component, including the recount. Clearing
                // the flag lets it be scheduled again in a later game.
                CancelInvoke();
                invoked = false;
            }
        }
        else
        {
            // In debug mode each key spawns immediately, ignoring the timer, Menu.GameStarted and
            // the scene cap. The type caps are also skipped, but an empty pool still makes Spawn
            // do nothing.
            if (Input.GetKeyDown("1"))
            {
                int num = Random.Range(1, 3);
                var zm = (side)num;
                Spawn(ZombieType.Normal, zm);
            }
            if (Input.GetKeyDown("2"))
            {
                int num = Random.Range(1, 3);
                var zm = (side)num;
                Spawn(ZombieType.Medium, zm);
            }
            if (Input.GetKeyDown("3"))
            {
                int num = Random.Range(1, 3);
                var zm = (side)num;
                Spawn(ZombieType.Crawler, zm);
            }
            if (Input.GetKeyDown("4"))
            {
                int num = Random.Range(1, 3);
                var zm = (side)num;
                Spawn(ZombieType.Heavy, zm);
            }
            if (Input.GetKeyDown("5"))
            {
                int num = Random.Range(1, 3);
                var zm = (side)num;
                Spawn(ZombieType.Jumper, zm);
            }
            if (Input.GetKeyDown("6"))
            {
                int num = Random.Range(1, 3);
                var zm = (side)num;
                Spawn(ZombieType.Reviver, zm);
            }
        }
    }


    ZombieType newZombie()
    {
        // Counts one slot for Normal plus one for each unlocked special type. With mediums and
        // crawlers unlocked it is 3, so the draw below picks from ZombieType values 1 to 3.
        var numToRand = 1;

        if (spawnMediums)
        {
            numToRand++;
        }
        if (spawnCrawler)
        {
            numToRand++;
        }
        if (spawnHeavy)
        {
            numToRand++;
        }
        if (spawnJumper)
        {
            numToRand++;
        }
        if (spawnReviver)
        {
            numToRand++;
        }

        var zombie = ZombieType.Normal;
        var spawned = false;

        // Keeps drawing until it gets a type whose live count is under its cap. A Normal draw is
        // always accepted, so when every unlocked special is capped the loop goes on until Normal
        // comes up.
        while (!spawned)
        {
            // Because the integer draw runs over consecutive values starting at 1, the order of
            // ZombieType members decides which types each unlock flag brings into play.
            var num = Random.Range(1, numToRand + 1);
            zombie = (ZombieType)num;

            if (zombie == ZombieType.Normal)
            {
                spawned = true;
                return zombie;
            }
            if(zombie == ZombieType.Medium && Mediums < maxMediums)
            {
                return zombie;
            }
            else if (zombie == ZombieType.Crawler && Crawlers < maxCrawler)
            {
                return zombie;
            }
            else if (zombie == ZombieType.Heavy && Heavies < maxHeavies)
            {
                return zombie;
            }
            else if (zombie == ZombieType.Jumper)
            {
                // Used as a one-time check: it returns at once if there is room under the cap, and
                // otherwise falls through so the outer loop draws again.
                while (Jumpers < maxJumpers)
                {
                    return zombie;
                }
            }
            else if (zombie == ZombieType.Reviver)
            {
                while (Revivers < maxRevivers)
                {
                    return zombie;
                }
            }
        }
        return zombie;
    }


    /// <summary>
    /// Every branch works the same way. If the type's pool is empty, it returns before any counter
    /// changes. Otherwise it takes an object from the front of the pool, places it at the chosen
    /// spawn point, parents and activates it, records it in that side's list and tags its Enemy
    /// with side and type so the return path can find the right pool.
    /// </summary>
    void Spawn(ZombieType Type, side leftorRight)
    {
        switch (Type)
        {
            case ZombieType.Medium:
                {
                    if (MediumsZs.Count <= 0)//if its true, we dont spawn far from it
                        return;
                    // The special counter rises before the object is placed. This is what
                    // newZombie checks against the cap, and DeleteSpecial must lower it when this
                    // zombie goes away.
                    Mediums++;
                    if (leftorRight == side.Left)
                    {
                        var newZ = GetObject(MediumsZs);
                        // Keeps the spawn point's x and y and scatters depth at random between -3
                        // and 3. The position is set before parenting, and assigning
                        // transform.parent keeps the world position.
                        newZ.transform.position = new Vector3(leftSpawn.position.x, leftSpawn.position.y, Random.Range(-3f, 3f));
                        newZ.transform.parent = leftSpawn;
                        // Activated only after positioning, so the object first appears at the
                        // spawn point rather than where it was pooled.
                        newZ.SetActive(true);
                        ListOfEnemiesLeft.Add(newZ.transform);
                        newZ.GetComponent<Enemy>().Side = side.Left;
                        newZ.GetComponent<Enemy>().Type = ZombieType.Medium;
                    }
                    else if (leftorRight == side.Right)
                    {
                        var newZ = GetObject(MediumsZs);
                        newZ.transform.position = new Vector3(rightSpawn.position.x, rightSpawn.position.y, Random.Range(-3f, 3f));
                        newZ.transform.parent = rightSpawn;
                        newZ.SetActive(true);
                        ListOfEnemiesRight.Add(newZ.transform);
                        newZ.GetComponent<Enemy>().Side = side.Right;
                        newZ.GetComponent<Enemy>().Type = ZombieType.Medium;
                    }
                    break;
                }
            case ZombieType.Crawler:
                {
                    if (CrawlersZs.Count <= 0)//if its true, we dont spawn far from it
                        return;
                    Crawlers++;
                    if (leftorRight == side.Left)
                    {
                        var newZ = GetObject(CrawlersZs);
                        newZ.transform.position = new Vector3(leftSpawn.position.x, leftSpawn.position.y, Random.Range(-3f, 3f));
                        newZ.transform.parent = leftSpawn;
                        newZ.SetActive(true);
                        ListOfEnemiesLeft.Add(newZ.transform);
                        newZ.GetComponent<Enemy>().Side = side.Left;
                        newZ.GetComponent<Enemy>().Type = ZombieType.Crawler;
                    }
                    else if (leftorRight == side.Right)
                    {
                        var newZ = GetObject(CrawlersZs);
                        newZ.transform.position = new Vector3(rightSpawn.position.x, rightSpawn.position.y, Random.Range(-3f, 3f));
                        newZ.transform.parent = rightSpawn;
                        newZ.SetActive(true);
                        ListOfEnemiesRight.Add(newZ.transform);
                        newZ.GetComponent<Enemy>().Side = side.Right;
                        newZ.GetComponent<Enemy>().Type = ZombieType.Crawler;
                    }
                    break;
                }
            case ZombieType.Heavy:
                {
                    if (HeaviesZs.Count <= 0)//if its true, we dont spawn far from it
                        return;
                    Heavies++;
                    if (leftorRight == side.Left)
                    {
                        var newZ = GetObject(HeaviesZs);
                        newZ.transform.position = new Vector3(leftSpawn.position.x, leftSpawn.position.y, Random.Range(-3f, 3f));
                        newZ.transform.parent = leftSpawn;
                        newZ.SetActive(true);
                        ListOfEnemiesLeft.Add(newZ.transform);
                        newZ.GetComponent<Enemy>().Side = side.Left;
                        newZ.GetComponent<Enemy>().Type = ZombieType.Heavy;
                    }
                    else if (leftorRight == side.Right)
                    {
                        var newZ = GetObject(HeaviesZs);
                        newZ.transform.position = new Vector3(rightSpawn.position.x, rightSpawn.position.y, Random.Range(-3f, 3f));
                        newZ.transform.parent = rightSpawn;
                        newZ.SetActive(true);
                        ListOfEnemiesRight.Add(newZ.transform);
                        newZ.GetComponent<Enemy>().Side = side.Right;
                        newZ.GetComponent<Enemy>().Type = ZombieType.Heavy;
                    }
                    break;
                }
            case ZombieType.Jumper:
                {
                    if (JumpersZs.Count <= 0)//if its true, we dont spawn far from it
                        return;
                    Jumpers++;
                    if (leftorRight == side.Left)
                    {
                        var newZ = GetObject(JumpersZs);
                        newZ.transform.position = new Vector3(leftSpawn.position.x, leftSpawn.position.y, Random.Range(-3f, 3f));
                        newZ.transform.parent = leftSpawn;
                        newZ.SetActive(true);
                        ListOfEnemiesLeft.Add(newZ.transform);
                        newZ.GetComponent<Enemy>().Side = side.Left;
                        newZ.GetComponent<Enemy>().Type = ZombieType.Jumper;
                    }
                    else if (leftorRight == side.Right)
                    {
                        var newZ = GetObject(JumpersZs);
                        newZ.transform.position = new Vector3(rightSpawn.position.x, rightSpawn.position.y, Random.Range(-3f, 3f));
                        newZ.transform.parent = rightSpawn;
                        newZ.SetActive(true);
                        ListOfEnemiesRight.Add(newZ.transform);
                        newZ.GetComponent<Enemy>().Side = side.Right;
                        newZ.GetComponent<Enemy>().Type = ZombieType.Jumper;
                    }
                    break;
                }
            case ZombieType.Reviver:
                {
                    if (ReviversZs.Count <= 0)//if its true, we dont spawn far from it
                        return;
                    Revivers++;
                    if (leftorRight == side.Left)
                    {
                        var newZ = GetObject(ReviversZs);
                        newZ.transform.position = new Vector3(leftSpawn.position.x, leftSpawn.position.y, Random.Range(-3f, 3f));
                        newZ.transform.parent = leftSpawn;
                        newZ.SetActive(true);
                        ListOfEnemiesLeft.Add(newZ.transform);
                        newZ.GetComponent<Enemy>().Side = side.Left;
                        newZ.GetComponent<Enemy>().Type = ZombieType.Reviver;
                    }
                    else if (leftorRight == side.Right)
                    {
                        var newZ = GetObject(ReviversZs);
                        newZ.transform.position = new Vector3(rightSpawn.position.x, rightSpawn.position.y, Random.Range(-3f, 3f));
                        newZ.transform.parent = rightSpawn;
                        newZ.SetActive(true);
                        ListOfEnemiesRight.Add(newZ.transform);
                        newZ.GetComponent<Enemy>().Side = side.Right;
                        newZ.GetComponent<Enemy>().Type = ZombieType.Reviver;
                    }
                    break;
                }
            case ZombieType.Normal:
                {
                    // Normal zombies have no type counter. Only zombiesOnScene and zSpanwed below
                    // track them, which is why DeleteSpecial ignores Normal.
                    if (NormalZs.Count <= 0)//if its true, we dont spawn far from it
                        return;

                    if (leftorRight == side.Left)
                    {
                        var newZ = GetObject(NormalZs);
                        newZ.transform.position = new Vector3(leftSpawn.position.x, leftSpawn.position.y, Random.Range(-3f, 3f));
                        newZ.transform.parent = leftSpawn;
                        newZ.SetActive(true);
                        ListOfEnemiesLeft.Add(newZ.transform);
                        newZ.GetComponent<Enemy>().Side = side.Left;
                        newZ.GetComponent<Enemy>().Type = ZombieType.Normal;

                    }
                    else if (leftorRight == side.Right)
                    {
                        var newZ = GetObject(NormalZs);
                        newZ.transform.position = new Vector3(rightSpawn.position.x, rightSpawn.position.y, Random.Range(-3f, 3f));
                        newZ.transform.parent = rightSpawn;
                        newZ.SetActive(true);
                        ListOfEnemiesRight.Add(newZ.transform);
                        newZ.GetComponent<Enemy>().Side = side.Right;
                        newZ.GetComponent<Enemy>().Type = ZombieType.Normal;

                    }
                    break;
                }
        }

        // Reached after any successful spawn from the switch. These shared counts drive the scene
        // cap in Update and the thresholds below.
        zombiesOnScene++;
        zSpanwed++;

        // Ten thresholds each lower maxSpawnTime by 10 percent. From 1.5 seconds that gives 1.35
        // at 5 spawns and about 0.52 after all ten (1.5 × 0.9^10).
        if(zSpanwed == 5 || zSpanwed == 15 || zSpanwed == 25 || zSpanwed == 35 || zSpanwed == 45 || zSpanwed == 60 || zSpanwed == 75 || zSpanwed == 100 || zSpanwed == 150 || zSpanwed == 200)
        {
            DifUp(true);
        }

        // Special types unlock at 5, 10, 20, 40 and 60 total spawns. The unlock applies from the
        // next call to newZombie, not to the spawn that reached the threshold.
        if(zSpanwed == 5)
        {
            spawnMediums = true;
        }
        if (zSpanwed == 10)
        {
            spawnCrawler = true;
        }
        if (zSpanwed == 20)
        {
            spawnHeavy = true;
        }
        if (zSpanwed == 40)
        {
            spawnJumper = true;
        }
        if (zSpanwed == 60)
        {
            spawnReviver = true;
        }
    }

    /// <summary>
    /// Delete Zombie from the list, when its Killed
    /// </summary>
    /// <param name="enemy"></param>
    /// <param name="Side"></param>
    public void DeleteFromList(Transform enemy, side Side)
    {
        // The side must match the one recorded at spawn time, because the enemy is only in that
        // side's list.
        if (Side == side.Left)
        {
            ListOfEnemiesLeft.Remove(enemy);
        }
        if (Side == side.Right)
        {
            ListOfEnemiesRight.Remove(enemy);
        }
    }

    /// <summary>
    /// Erase the lists, when game's Over
    /// </summary>
    public void ClearLists()
    {
        // Only empties the tracking lists. The objects stay active and their counters stay as they
        // are, which is why ResetAllZombies returns them to pools before calling this.
        ListOfEnemiesLeft.Clear();
        ListOfEnemiesRight.Clear();
    }


    /// <summary> Minus One To 'Zombies On Scene' Var</summary>
    public void DeletedZombie()
    {
        // Must be called once per zombie that leaves play, or the scene cap in Update stays
        // reached until the next GetActiveZombies recount corrects it.
        zombiesOnScene--;
    }

    /// <summary> Minus One To '"Specil Type'" Var</summary>
    public void DeleteSpecial(ZombieType zombie)
    {
        // Lowers the live counter that Spawn raised for a special type. A Normal type matches no
        // branch and changes nothing.
        if(zombie == ZombieType.Medium)
        {
            Mediums--;
        }
        else if (zombie == ZombieType.Crawler)
        {
            Crawlers--;
        }
        else if (zombie == ZombieType.Heavy)
        {
            Heavies--;
        }
        else if (zombie == ZombieType.Jumper)
        {
            Jumpers--;
        }
        else if (zombie == ZombieType.Reviver)
        {
            Revivers--;
        }
    }

    /// <summary>
    /// Spawn Speed and Difficult Up
    /// </summary>
    /// <param name="spawn"></param>
    public void DifUp(bool spawn)
    {
        // Passing false does nothing. Each true call multiplies maxSpawnTime by 0.9, for example
        // 1.5 to 1.35.
        if (spawn)
        {
            maxSpawnTime = maxSpawnTime - (maxSpawnTime * 0.1f);
        }
    }


    #region Pooling System
    /// <summary>
    /// Spawn Objects
    /// </summary>
    /// <param name="size">max size of list</param>
    /// <param name="prefab">prefab of the obj, that will be spawned</param>
    /// <param name="list">list that will be filled with this object</param>
    /// <returns></returns>
    public static List<GameObject> PoolSystem(int size, GameObject prefab, List<GameObject> list, Transform ListFolder)
    {
        // An empty list is swapped for a new instance. A list that already has objects is appended
        // to, which is how Start puts two prefabs into one pool with two calls.
        if(list.Count == 0)
        {
            list = new List<GameObject>();
        }

        for (int i = 0; i < size; i++)
        {
            // Every copy is made up front, parented under ListFolder and deactivated, so spawning
            // later never instantiates.
            GameObject newObj = Instantiate(prefab);

            list.Add(newObj);
            newObj.transform.parent = ListFolder;
            newObj.SetActive(false);
        }

        return list;
    }

    public GameObject GetObject(List<GameObject> list)
    {
        // Hands out the oldest waiting object from index 0. Returned objects are added at the end,
        // so use rotates through the pool. An empty pool gives null, which Spawn avoids by
        // checking Count first.
        if(list.Count > 0)
        {
            GameObject temp = list[0];
            list.RemoveAt(0);

            return temp;
        }
        return null;
    }

    /// <summary>
    /// Put back the object to the list
    /// </summary>
    /// <param name="Type"></param>
    /// <param name="obj"></param>
    public void AddBackToList(ZombieType Type, GameObject obj)
    {
        // The type comes from the Enemy component set in Spawn, so an object goes back to the pool
        // it came from. A type with no case matches nothing and is not returned.
        switch (Type)
        {
            case ZombieType.Medium:
                {
                    DestroyObjectPool(obj, MediumsZs);
                    break;
                }
            case ZombieType.Crawler:
                {
                    DestroyObjectPool(obj, CrawlersZs);
                    break;
                }
            case ZombieType.Heavy:
                {
                    DestroyObjectPool(obj, HeaviesZs);
                    break;
                }
            case ZombieType.Jumper:
                {
                    DestroyObjectPool(obj, JumpersZs);
                    break;
                }
            case ZombieType.Reviver:
                {
                    DestroyObjectPool(obj, ReviversZs);
                    break;
                }
            case ZombieType.Normal:
                {
                    DestroyObjectPool(obj, NormalZs);
                    break;
                }
        }
    }

    /// <summary> 
    /// Destroy The Obj And Put It Back To The Right List
    /// </summary>
    /// <param name="obj"></param>
    public static List<GameObject> DestroyObjectPool(GameObject obj, List<GameObject> list)
    {
        // Despite the name, nothing is destroyed: the object is appended to the pool, moved to and
        // parented under ListFolder, and deactivated for reuse. It goes through Instance, so Start
        // must have run.
        list.Add(obj);
        obj.transform.position = Instance.ListFolder.position;
        obj.transform.parent = Instance.ListFolder;
        obj.SetActive(false);

        return list;
    }

    public void ClearPool(List<GameObject> list)
    {
        // Walks backwards so removing at i never shifts an element that has not been visited yet,
        // then destroys each object.
        for (int i = list.Count -1; i >= 0; i--)
        {
            GameObject temp = list[i];
            list.RemoveAt(i);

            Destroy(temp);
        }

        list = null;
    }

    /// <summary>
    /// Shuffle a list (for multiples prefabs)
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    public static List<GameObject> ShuffleList(List<GameObject> list)
    {
        List<GameObject> shuffledList = new List<GameObject>();

        int RandomIndex = 0;

        // Moves a random remaining element across on each pass until the source is empty. Each
        // object appears once in the result, and the caller's original list is left empty.
        while (list.Count > 0)
        {
            RandomIndex = Random.Range(0, list.Count);
            shuffledList.Add(list[RandomIndex]);
            list.RemoveAt(RandomIndex);
        }

        return shuffledList;
    }
    #endregion

    #region Extra Tools
    void GetActiveZombies()
    {
        // Counts every tracked enemy on both sides whose Enemy is not marked dead, and replaces
        // zombiesOnScene with that number. Any drift from missed DeletedZombie calls is corrected
        // here.
        int Count = 0;

        foreach (var enemy in ListOfEnemiesLeft)
        {
            if (!enemy.GetComponent<Enemy>().dead)
            {
                Count++;
            }
        }
        foreach (var enemy in ListOfEnemiesRight)
        {
            if (!enemy.GetComponent<Enemy>().dead)
            {
                Count++;
            }
        }
        zombiesOnScene = Count;
    }

    /// <summary>
    /// Kill All Active Zombies
    /// </summary>
    public void KillAllActiveZombies()
    {
        // Only sets health to zero on living enemies. Any death handling, removal from the lists
        // or return to a pool happens elsewhere.
        foreach (var enemy in ListOfEnemiesLeft)
        {
            if (!enemy.GetComponent<Enemy>().dead)
            {
                enemy.GetComponent<Enemy>().health = 0;
            }
        }
        foreach (var enemy in ListOfEnemiesRight)
        {
            if (!enemy.GetComponent<Enemy>().dead)
            {
                enemy.GetComponent<Enemy>().health = 0;
            }
        }
    }

    /// <summary>
    /// Set or Not Zombies Freeze
    /// </summary>
    /// <param name="freeze"></param>
    public void FreezeZombies(bool freeze)
    {
        foreach (var enemy in ListOfEnemiesLeft)
        {
            // A kinematic Rigidbody is not moved by physics forces, so true holds every tracked
            // zombie in place and false releases it.
            enemy.GetComponent<Rigidbody>().isKinematic = freeze;
        }
        foreach (var enemy in ListOfEnemiesRight)
        {
            enemy.GetComponent<Rigidbody>().isKinematic = freeze;
        }
    }

    /// <summary>
    /// Reset Zombie, Type Of, Variables etc
    /// </summary>
    public void ResetAllZombies()
    {
        // For each tracked enemy: reset its Enemy, lower zombiesOnScene and its type counter, and
        // put its object back in its pool. The lists are cleared only after both loops, because
        // changing a list inside its own foreach would throw.
        foreach (var enemy in ListOfEnemiesLeft)
        {
            enemy.GetComponent<Enemy>().Reset();
            DeletedZombie();
            DeleteSpecial(enemy.GetComponent<Enemy>().Type);
            AddBackToList(enemy.GetComponent<Enemy>().Type, enemy.gameObject);
        }
        foreach (var enemy in ListOfEnemiesRight)
        {
            enemy.GetComponent<Enemy>().Reset();
            DeletedZombie();
            DeleteSpecial(enemy.GetComponent<Enemy>().Type);
            AddBackToList(enemy.GetComponent<Enemy>().Type, enemy.gameObject);
        }
        ClearLists();
    }

    /// <summary>
    /// Reset Spawner
    /// </summary>
    public static void Reset()
    {
        // Restores spawn speed, returns all tracked zombies and clears the lists, locks every
        // special type again and restarts the spawn count so thresholds and unlocks happen again
        // from the start. spawnTime is not touched, so the first spawn after a reset waits out
        // whatever remains of the current countdown.
        Instance.maxSpawnTime = Instance.resetSpawn;
        Instance.ResetAllZombies();
        Instance.spawnCrawler = false;
        Instance.spawnHeavy = false;
        Instance.spawnJumper = false;
        Instance.spawnMediums = false;
        Instance.spawnReviver = false;

        Instance.zSpanwed = 0;
    }
    #endregion
}
