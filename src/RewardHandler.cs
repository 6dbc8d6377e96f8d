/*
 * Tracks four experience tracks (shock, fire, sheep and toss), each with a running total, a
 * threshold, a level and the threshold last reached. Each value is mirrored in PlayerPrefs under a
 * key equal to its field name. Awake seeds the defaults once per device, and Start then loads them
 * into the fields. Each Add…EXP method adds experience, saves it, and may level up, spawning that
 * track's reward object for three seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RewardHandler : MonoBehaviour{

	/// <summary>
	/// Start overwrites these from PlayerPrefs, so values set in the inspector would never be used.
	/// </summary>
	[HideInInspector]
	public float shockExperience;
	[HideInInspector]
	public float shockExperienceToLevel;
	[HideInInspector]
	public float shockLevel;
	[HideInInspector]
	public float shockLastLevelExperience;
	[HideInInspector]
	public float fireExperience;
	[HideInInspector]
	public float fireExperienceToLevel;
	[HideInInspector]
	public float fireLevel;
	[HideInInspector]
	public float fireLastLevelExperience;
	[HideInInspector]
	public float sheepExperience;
	[HideInInspector]
	public float sheepExperienceToLevel;
	[HideInInspector]
	public float sheepLevel;
	[HideInInspector]
	public float sheepLastLevelExperience;
	[HideInInspector]
	public float tossExperience;
	[HideInInspector]
	public float tossExperienceToLevel;
	[HideInInspector]
	public float tossLevel;
	[HideInInspector]
	public float tossLastLevelExperience;
	
	/// <summary>
	/// Templates that GiveAward clones at their own position and rotation when the matching track
	/// levels up.
	/// </summary>
	public GameObject shockReward;
	public GameObject fireReward;
	public GameObject tossReward;
	public GameObject sheepReward;
	


	public virtual void Start()
	{
        shockExperience = PlayerPrefs.GetFloat("shockExperience");
        shockExperienceToLevel = PlayerPrefs.GetFloat("shockExperienceToLevel");
        shockLevel = PlayerPrefs.GetFloat("shockLevel");
        shockLastLevelExperience = PlayerPrefs.GetFloat("shockLastLevelExperience");

        fireExperience = PlayerPrefs.GetFloat("fireExperience");
        fireExperienceToLevel = PlayerPrefs.GetFloat("fireExperienceToLevel");
        fireLevel = PlayerPrefs.GetFloat("fireLevel");
        fireLastLevelExperience = PlayerPrefs.GetFloat("fireLastLevelExperience");

        sheepExperience = PlayerPrefs.GetFloat("sheepExperience");
        sheepExperienceToLevel = PlayerPrefs.GetFloat("sheepExperienceToLevel");
        sheepLevel = PlayerPrefs.GetFloat("sheepLevel");
        sheepLastLevelExperience = PlayerPrefs.GetFloat("sheepLastLevelExperience");

        tossExperience = PlayerPrefs.GetFloat("tossExperience");
        tossExperienceToLevel = PlayerPrefs.GetFloat("tossExperienceToLevel");
        tossLevel = PlayerPrefs.GetFloat("tossLevel");
        tossLastLevelExperience = PlayerPrefs.GetFloat("tossLastLevelExperience");
	}
	public virtual void Update()
	{
		
	}
	
	public virtual void Awake()
	{
		// "EXP" only marks that the defaults exist; its value is not read here, so seeding happens
		// once and later runs keep their progress.
		if(!PlayerPrefs.HasKey("EXP"))
		{
			PlayerPrefs.SetFloat("shockLevel",1);
			PlayerPrefs.SetFloat("fireLevel",1);
			PlayerPrefs.SetFloat("sheepLevel",1);
			PlayerPrefs.SetFloat("tossLevel",1);
			
			PlayerPrefs.SetFloat("shockExperience",0);
			PlayerPrefs.SetFloat("shockLastLevelExperience",0);
			// The first level-up needs 1000 experience, and thresholds double after each one, so
			// levels 2, 3, 4 and 5 arrive at totals of 1000, 2000, 4000 and 8000.
			PlayerPrefs.SetFloat("shockExperienceToLevel",1000);
			
			PlayerPrefs.SetFloat("fireExperience",0);
			PlayerPrefs.SetFloat("fireLastLevelExperience",0);
			PlayerPrefs.SetFloat("fireExperienceToLevel",1000);
			
			PlayerPrefs.SetFloat("sheepExperience",0);
			PlayerPrefs.SetFloat("sheepLastLevelExperience",0);
			PlayerPrefs.SetFloat("sheepExperienceToLevel",1000);
			
			PlayerPrefs.SetFloat("tossExperience",0);
			PlayerPrefs.SetFloat("tossLastLevelExperience",0);
			PlayerPrefs.SetFloat("tossExperienceToLevel",1000);
			
			
			PlayerPrefs.SetFloat("EXP",1);

		}
	}
	
	public virtual void AddShockEXP(float amount)
	{
		// The total is never reset on level-up, and amount is not checked, so a negative value
		// lowers it.
		shockExperience += amount;
		
		PlayerPrefs.SetFloat("shockExperience", shockExperience);
		// At most one level is gained per call: going from 0 to 5000 against a threshold of 1000
		// raises the level to 2 and the threshold to 2000. The next call then levels again, since
		// 5000 ≥ 2000.
		if(shockExperience >= shockExperienceToLevel)
		{
				StartCoroutine(GiveAward(shockReward));
				
				shockLevel += 1;
				// Keeps the threshold just reached, the lower edge of the new level's range.
				shockLastLevelExperience = shockExperienceToLevel;
				shockExperienceToLevel = shockExperienceToLevel * 2;
				
				PlayerPrefs.SetFloat("shockLevel", shockLevel);
				PlayerPrefs.SetFloat("shockLastLevelExperience", shockLastLevelExperience);
				PlayerPrefs.SetFloat("shockExperienceToLevel", shockExperienceToLevel);
		}
		
		
	}
	/// <summary>
	/// Same steps as AddShockEXP, using the fire fields, keys and reward; the sheep and toss
	/// methods below follow the same pattern.
	/// </summary>
	public virtual void AddFireEXP(float amount)
	{
		fireExperience += amount;
		
		PlayerPrefs.SetFloat("fireExperience", fireExperience);
		if(fireExperience >= fireExperienceToLevel)
		{
				
			StartCoroutine(GiveAward(fireReward));
			
			fireLevel += 1;
			fireLastLevelExperience = fireExperienceToLevel;
			fireExperienceToLevel = fireExperienceToLevel * 2;
			
			PlayerPrefs.SetFloat("fireLevel", fireLevel);
			PlayerPrefs.SetFloat("fireLastLevelExperience", fireLastLevelExperience);
			PlayerPrefs.SetFloat("fireExperienceToLevel", fireExperienceToLevel);
		}
		
		
	}
	public virtual void AddSheepEXP(float amount)
	{
		sheepExperience += amount;
		
		PlayerPrefs.SetFloat("sheepExperience", sheepExperience);
		if(sheepExperience >= sheepExperienceToLevel)
		{
			StartCoroutine(GiveAward(sheepReward));
			
			sheepLevel += 1;
			sheepLastLevelExperience = sheepExperienceToLevel;
			sheepExperienceToLevel = sheepExperienceToLevel * 2;
			
			PlayerPrefs.SetFloat("sheepLevel", sheepLevel);
			PlayerPrefs.SetFloat("sheepLastLevelExperience", sheepLastLevelExperience);
			PlayerPrefs.SetFloat("sheepExperienceToLevel", sheepExperienceToLevel);
		}
		
		
	}
	public virtual void AddTossEXP(float amount)
	{
		tossExperience += amount;
		
		PlayerPrefs.SetFloat("tossExperience", tossExperience);
		if(tossExperience >= tossExperienceToLevel)
		{
			StartCoroutine(GiveAward(tossReward));
			
			tossLevel += 1;
			tossLastLevelExperience = tossExperienceToLevel;
			tossExperienceToLevel = tossExperienceToLevel * 2;
			
			PlayerPrefs.SetFloat("tossLevel", tossLevel);
			PlayerPrefs.SetFloat("tossLastLevelExperience", tossLastLevelExperience);
			PlayerPrefs.SetFloat("tossExperienceToLevel", tossExperienceToLevel);
		}
		
		
	}
	public virtual IEnumerator GiveAward(GameObject award)
	{
		GameObject tempGO = (GameObject)Instantiate(award,award.transform.position,award.transform.rotation);
		// WaitForSeconds counts scaled time, so the clone stays while timeScale is 0. If this
		// object is destroyed or deactivated first, the coroutine stops and the clone remains.
		yield return new WaitForSeconds(3);
		Destroy(tempGO);
		
	}
}
