/*
 * Builds the row of daily-prize tiles and shows the latest award. Start registers the static
 * Instance and raises makeDaily, and Update turns a raised flag into one MakeDailies call, so
 * other code can request a rebuild by setting it. MakeDailies destroys old tiles, spawns one per
 * prize from TimeHelper's prize manager under Pos, then copies the awarded tile's icon and reward.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


    public class DailyUI : MonoBehaviour {

        //PUBLIC

        public bool makeDaily = false;


        [Space]
        public DailyItem dailyPrefab;
        public List<DailyItem> dailies;
        public Transform Pos;
        
        [Space]
        public Image AwardedImage;
        public Text awardedText;

        //STATIC
        public static DailyUI Instance { get; set; }

        public void Start()
        {
            Instance = this;
            makeDaily = true;
        }

        public void Update()
        {
            if (makeDaily)
            {
                makeDaily = false;
                MakeDailies();
            }
        }

        public void MakeDailies()
        {

            foreach (DailyItem child in dailies)
            {
                Destroy(child.gameObject);
            }
            dailies.Clear();

            for (int i = 0; i < TimeHelper.Instance.prizeManager.prizesList.Count; i++)
            {
                DailyItem spawnChest = Instantiate(dailyPrefab, Pos);
                spawnChest.dailyPrize = TimeHelper.Instance.prizeManager.prizesList[i];
                spawnChest.SetDaily();
                dailies.Add(spawnChest);
            }

            // With no prize obtained the index is -1, and the awarded image and text are left
            // unchanged.
            if (GetLastPrizeAwarded() < 0)
                return;
            AwardedImage.sprite = dailies[GetLastPrizeAwarded()].GetDailyImage();
            awardedText.text = "x" + dailies[GetLastPrizeAwarded()].dailyPrize.prize.Reward;
        }

        /// <summary>
        /// Returns the count of obtained prizes minus one: three obtained gives 2, the third tile.
        /// </summary>
        public int GetLastPrizeAwarded()
        {
            int award = -1;

            foreach (DailyItem item in dailies)
            {
                if (item.dailyPrize.obtained)
                {
                    award ++;
                }
            }

            return award;
        }
    }
