/*
 * Exports the settings of recognized enemies in the open scene to a JSON file, then reads two such
 * files back so their entries can be listed by name, shown field by field and compared value by
 * value. IdentifyGameObjects scans the scene and uses GetComponentsToCompare to write one
 * EnemyObject per C16 enemy into object.json. GetJsonFile0 and GetJsonFile1 parse object.json and
 * oldObject.json and fill the name lists. GetFormatedString and GetFormatedString1 then turn a
 * chosen entry of each file into labelled text and a list of values. CompareObjects needs both
 * value lists filled before it runs, and the fields below carry this state between calls.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class ComparisonTool : MonoBehaviour 
{

	private GameObject _obj;
	/// <summary>
	/// Component names of the object being examined; GetComponentsToCompare overwrites them on each
	/// call.
	/// </summary>
	private string[] _components;

	/// <summary>
	/// Names of the entries in object.json, filled by GetJsonFile0 in file order, so a position in
	/// this list is the index GetFormatedString expects. The single empty entry lasts only until
	/// the first load clears the list.
	/// </summary>
	public List<string> enumEntries = new List<string> { string.Empty };
	/// <summary>
	/// Plays the same role for oldObject.json: GetJsonFile1 fills it, and it is indexed like the
	/// argument of GetFormatedString1.
	/// </summary>
	public List<string> enumEntries1 = new List<string> { string.Empty };

	/// <summary>
	/// Parsed object.json, and below it oldObject.json; the formatting methods read these, so the
	/// matching GetJsonFile method must run first.
	/// </summary>
	JsonData objectJson;
	JsonData objectJson1;

	/// <summary>
	/// jsonString holds the text that IdentifyGameObjects builds and, later, the text that
	/// GetJsonFile0 reads back.
	/// </summary>
	string jsonString;
	string jsonString1;

	/// <summary>
	/// Number used in the ElementN keys. It rises once per recognized object, enemy or not, and is
	/// never reset here, so a second export in the same session continues from the first one, e.g.
	/// at Element3 after a three-object scan.
	/// </summary>
	int elementIndex = 0;



	/// <summary>
	/// Objects kept by the last scan; GetComponentsToCompare uses its count to decide whether a
	/// comma follows an entry.
	/// </summary>
	List<GameObject> _gameObjectsList = new List<GameObject>();
	List<string> _dataJson = new List<string>();

	/// <summary>
	/// Display labels, one for each value read by the formatting methods and in the same order: 42
	/// labels for 42 reads. The label at position i names value i, so adding or moving a read needs
	/// the same change here, or the formatting loops run past the end of this list and throw.
	/// </summary>
	List<string> enemyCustomKeys = new List<string>() { "type", "name", "layer", "tag", "positionX", "positionY", "positionZ", 
		"rotationX", "rotationY", "rotationZ", "scaleX", "scaleY", "scaleZ", "radius", "height", "baseOffset", "speed", "angularSpeed", 
		"acceleration", "stoppingDistance", "autoBreaking", "obstacleAvoidancePriority", "Speed Walk", "Speed Run", "Speed Rotation", 
		"Behavior Attack", "Behavior explode", "Distance Stop", "Distance Attack", "Distance Follow", "Distance Listen", "Property AttackRange", 
		"EnemyWeapon Range", "EnemyWeapon Inaccuracy", "EnemyWeapon FireRate", "EnemyWeapon BurstShots", "EnemyWeapon Force", "EnemyWeapon Damage", 
		"EnemyWeapon MaxBullets", "EnemyWeapon FlashTime", "EnemyWeapon RandomShots", "Stats maxHealth"};

	/// <summary>
	/// Values of the currently formatted entry as text, in label order; CompareObjects pairs the
	/// two lists by position.
	/// </summary>
	List<string> readedListValues = new List<string>();
	List<string> readedListValues1 = new List<string>();

	/// <summary>
	/// Labelled text from the formatting methods, one "label: value" line per field, plus the
	/// per-field result of CompareObjects.
	/// </summary>
	[HideInInspector]
	public string formattedValues = string.Empty;
	[HideInInspector]
	public string formattedValues1 = string.Empty;
	[HideInInspector]
	public string comparisonString = string.Empty;

	/// <summary>
	/// Flat copy of the settings exported for one C16 enemy. LitJson serializes its public fields
	/// by name, so these field names are the JSON keys the formatting methods look up, for example
	/// autoBreaking here rather than the agent's autoBraking.
	/// </summary>
	public class EnemyObject 
		{
		public string type;
		public string name;
		public int layer;
		public string tag;
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 scale;
		public float radius;
		public float height;
		public float baseOffset;
		public float speed;
		public float angularSpeed;
		public float acceleration;
		public float stoppingDistance;
		public bool autoBreaking;
		public int obstacleAvoidancePriority;
		public float sWalk;
		public float sRun;
		public float sRotation;
		public bool bAttack;
		public bool bexplode;
		public float dStop;
		public float dAttack;
		public float dFollow;
		public float dListen;
		public FloatGroupRange pAttackRange;
		public float ewRange;
		public FloatRange ewInaccuracy;	
		public float ewFireRate;
		public int ewBurstShots;
		public float ewForce;
		public float ewDamage;
		public int ewMaxBullets;
		public float ewFlashTime;
		public int ewRandomShots;
		public float maxHealth;

        public EnemyObject(string type, string name, int layer, string tag, Vector3 position, Quaternion rotation, Vector3 scale, 
			float radius, float height, float baseOffset, float speed, float angularSpeed, float acceleration, float stoppingDistance,
			bool autoBreaking, int obstacleAvoidancePriority, float sWalk, float sRun, float sRotation, bool bAttack,	bool bexplode,
			float dStop, float dAttack, float dFollow, float dListen, FloatGroupRange pAttackRange, float ewRange, FloatRange ewInaccuracy,
			float ewFireRate, int ewBurstShots, float ewForce, float ewDamage, int ewMaxBullets, float ewFlashTime, 
			int ewRandomShots, float maxHealth)
		{
			this.type = type;
			this.name = name;
			this.layer = layer;
			this.tag = tag;
			this.position = position;
			this.rotation = rotation;
			this.scale = scale;
			this.radius = radius;
			this.height = height;
			this.baseOffset = baseOffset;
			this.speed = speed;
			this.angularSpeed = angularSpeed;
			this.acceleration = acceleration;
			this.stoppingDistance = stoppingDistance;
			this.autoBreaking = autoBreaking;
			this.obstacleAvoidancePriority = obstacleAvoidancePriority;
			this.sWalk = sWalk;
			this.sRun = sRun;
			this.sRotation = sRotation;
			this.bAttack = bAttack;
			this.bexplode = bexplode;
			this.dStop = dStop;
			this.dAttack = dAttack;
			this.dFollow = dFollow;
			this.dListen = dListen;
			this.pAttackRange = pAttackRange;
			this.ewRange = ewRange;
			this.ewInaccuracy = ewInaccuracy;
			this.ewFireRate = ewFireRate;
			this.ewBurstShots = ewBurstShots;
			this.ewForce = ewForce;
			this.ewDamage = ewDamage;
			this.ewMaxBullets = ewMaxBullets;
			this.ewFlashTime = ewFlashTime;
			this.ewRandomShots = ewRandomShots;
			this.maxHealth = maxHealth;

		}
    }


	void Start ()
	{
		
		
	}

	/// <summary>
	/// Pressing P reloads object.json and rebuilds its name list.
	/// </summary>
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.P))
		{
			GetJsonFile0();


		}
	}

	/// <summary>
	/// Builds object.json from every active scene object the identifier recognizes. The result is
	/// an array holding one JSON object whose keys are Element0, Element1 and so on, each holding
	/// one serialized EnemyObject.
	/// </summary>
	public void IdentifyGameObjects()
	{
		objectJson = string.Empty;

		GameObjectIdentifier gameObjectIdentifier = new GameObjectIdentifier();

		GameObject[] _gameObjects = FindObjectsOfType<GameObject>();

		_gameObjectsList.Clear();


		foreach (GameObject _object in _gameObjects)
		{
			RecognizedType result = gameObjectIdentifier.Identify(_object);
			if (result != RecognizedType.Unrecognized)
			{

				Debug.LogFormat(_object,"Found {0}, id = {1}", _object, gameObjectIdentifier.Identify(_object));
				_gameObjectsList.Add(_object);
				
			}		
		}

		Debug.Log("Number of objects to compare: " + _gameObjectsList.Count);

		

		// The opening bracket and brace wrap all entries appended by GetComponentsToCompare into
		// that single object.
		jsonString = "[{ "; //JSON STRING - ADD [



		for (int i = 0; i < _gameObjectsList.Count; i++)
		{
			
			GetComponentsToCompare(_gameObjectsList[i], i);
			elementIndex++;

		}
			
		// GetComponentsToCompare adds a comma after every entry except at the last list index. If
		// the last recognized object is not a C16 enemy, the previous entry is left with a
		// trailing comma, which is cut here before the closing brace. With no enemies at all, the
		// text becomes an empty object inside an array.
		jsonString = jsonString.TrimEnd(',');
		jsonString +=" }] ";//JSON STRING - ADD ]

		Debug.Log("StringData: " + jsonString);



		for (int x = 0; x < _dataJson.Count; x++)
		{
		}

		// Overwrites any earlier export; GetJsonFile0 reads the same path.
		File.WriteAllText(Application.dataPath + "/EnemyExporter/Comparisons/Scripts/jsonData/object.json", jsonString);

		Debug.Log("Json File created");

		



	}

	/// <summary>
	/// Appends an entry only when the object's component names identify it as a C16 enemy. Other
	/// recognized types add nothing, but the caller still advances elementIndex for them.
	/// </summary>
	void GetComponentsToCompare(GameObject _object, int index)
	{
		_components = _object.GetComponentNames();

		GameObjectIdentifier gameObjectIdentifier = new GameObjectIdentifier();

		RecognizedType identifierResult = gameObjectIdentifier.Identify(_components);

		Debug.Log("Identificado como: " + identifierResult);


		if (identifierResult == RecognizedType.C16Enemy)
		{

			// These lookups assume that an object identified as a C16 enemy holds all four
			// components; the identifier result is the only check made before they are used.
			NavMeshAgent _nmAgent = _object.GetComponent<NavMeshAgent>();
			Enemy _enemy = _object.GetComponent<Enemy>();
			EnemyWeapon _enemyWeapon = _object.GetComponent<EnemyWeapon>();
			Stats _stats = _object.GetComponent<Stats>();


			// The argument order must match the EnemyObject constructor. Many neighbouring
			// parameters share a type, so a swap still compiles and exports a value under the
			// wrong key.
			EnemyObject enemy = new 
				EnemyObject(	identifierResult.ToString(), 
							_object.name, 
							_object.layer, 
							_object.tag, _object.transform.position, 
							_object.transform.rotation, 
							_object.transform.localScale, 
							_nmAgent.radius, 
							_nmAgent.height, 
							_nmAgent.baseOffset, 
							_nmAgent.speed, 
							_nmAgent.angularSpeed, 
							_nmAgent.acceleration, 
							_nmAgent.stoppingDistance, 
							_nmAgent.autoBraking, 
							_nmAgent.avoidancePriority, 
							_enemy.speed.walk, 
							_enemy.speed.run, 
							_enemy.speed.rotation, 
							_enemy.behaviour.attack, 
							_enemy.behaviour.explode, 
							_enemy.distance.stop, 
							_enemy.distance.attack, 
							_enemy.distance.follow, 
							_enemy.distance.listen, 
							_enemy.properties.attackRange, 
							_enemyWeapon.range, 
							_enemyWeapon.inaccuracy, 
							_enemyWeapon.fireRate, 
							_enemyWeapon.burstShots, 
							_enemyWeapon.force, 
							_enemyWeapon.damage, 
							_enemyWeapon.maxBullets, 
							_enemyWeapon.flashTime, 
							_enemyWeapon.randomShots, 
							_stats.MaxHealth
				);
				



			objectJson = JsonMapper.ToJson(enemy);
			// Example: with elementIndex 2 this appends "Element2" : followed by the enemy's JSON.
			jsonString += "\"Element" + elementIndex + "\" : "; 
			jsonString += objectJson;

			// A comma follows unless this is the last scanned object; the trim in
			// IdentifyGameObjects handles the leftover case.
			if (index < _gameObjectsList.Count - 1)
			{
				jsonString += ",";
			}


		}

	}
			


	/// <summary>
	/// Loads object.json, parses it and lists the name of each entry. objectJson[0] is the single
	/// object holding the ElementN entries, so its Count is the number of exported enemies, and
	/// entry i is reached by position.
	/// </summary>
	public void GetJsonFile0()
	{
		jsonString = File.ReadAllText(Application.dataPath + "/EnemyExporter/Comparisons/Scripts/jsonData/object.json");
		Debug.Log("new Json string: " + jsonString);
		objectJson = JsonMapper.ToObject(jsonString);

		enumEntries.Clear();

		for (int i = 0; i < objectJson[0].Count; i++)
		{

			enumEntries.Add(objectJson[0][i]["name"].ToString());

		}

	}

	/// <summary>
	/// Works like GetJsonFile0 but for oldObject.json, which this class reads but never writes.
	/// </summary>
	public void GetJsonFile1()
	{
		jsonString1 = File.ReadAllText(Application.dataPath + "/EnemyExporter/Comparisons/Scripts/jsonData/oldObject.json");
		Debug.Log("old Json string: " + jsonString1);
		objectJson1 = JsonMapper.ToObject(jsonString1);

		enumEntries1.Clear();

		for (int i = 0; i < objectJson1[0].Count; i++)
		{

			enumEntries1.Add(objectJson1[0][i]["name"].ToString());

		}
	}

	/// <summary>
	/// Turns entry indexObject of object.json into a labelled text block and a value list.
	/// indexObject is a position that matches the enumEntries order, not the number in the ElementN
	/// key.
	/// </summary>
	public void GetFormatedString(int indexObject)
	{



		readedListValues.Clear();


		Debug.Log("List Index: " + indexObject);
		Debug.Log("Number of Objects NEW: " + objectJson[0].Count);



		readedListValues.Add(objectJson[0][indexObject]["type"].ToString());
		readedListValues.Add(objectJson[0][indexObject]["name"].ToString());
		readedListValues.Add(objectJson[0][indexObject]["layer"].ToString());
		readedListValues.Add(objectJson[0][indexObject]["tag"].ToString());
		// Position, rotation and scale are read by index; the first three entries of each are
		// taken as X, Y and Z to match the labels.
		readedListValues.Add(objectJson[0][indexObject]["position"][0].ToString());
		readedListValues.Add(objectJson[0][indexObject]["position"][1].ToString());
		readedListValues.Add(objectJson[0][indexObject]["position"][2].ToString());
		readedListValues.Add(objectJson[0][indexObject]["rotation"][0].ToString());
		readedListValues.Add(objectJson[0][indexObject]["rotation"][1].ToString());
		readedListValues.Add(objectJson[0][indexObject]["rotation"][2].ToString());
		readedListValues.Add(objectJson[0][indexObject]["scale"][0].ToString());
		readedListValues.Add(objectJson[0][indexObject]["scale"][1].ToString());
		readedListValues.Add(objectJson[0][indexObject]["scale"][2].ToString());
		readedListValues.Add(objectJson[0][indexObject]["radius"].ToString());
		readedListValues.Add(objectJson[0][indexObject]["height"].ToString());
		readedListValues.Add(objectJson[0][indexObject]["baseOffset"].ToString());
		readedListValues.Add(objectJson[0][indexObject]["speed"].ToString());
		readedListValues.Add(objectJson[0][indexObject]["angularSpeed"].ToString());
		readedListValues.Add(objectJson[0][indexObject]["acceleration"].ToString());
		readedListValues.Add(objectJson[0][indexObject]["stoppingDistance"].ToString());
		readedListValues.Add(objectJson[0][indexObject]["autoBreaking"].ToString());
		readedListValues.Add(objectJson[0][indexObject]["obstacleAvoidancePriority"].ToString());
		readedListValues.Add(objectJson[0][indexObject]["sWalk"].ToString());
		readedListValues.Add(objectJson[0][indexObject]["sRun"].ToString());
		readedListValues.Add(objectJson[0][indexObject]["sRotation"].ToString());
		readedListValues.Add(objectJson[0][indexObject]["bAttack"].ToString());
		readedListValues.Add(objectJson[0][indexObject]["bexplode"].ToString());
		readedListValues.Add(objectJson[0][indexObject]["dStop"].ToString());
		readedListValues.Add(objectJson[0][indexObject]["dAttack"].ToString());
		readedListValues.Add(objectJson[0][indexObject]["dFollow"].ToString());
		readedListValues.Add(objectJson[0][indexObject]["dListen"].ToString());
		// The two range types are nested values, so they are taken as JSON text and compared later
		// as one whole string.
		readedListValues.Add(objectJson[0][indexObject]["pAttackRange"].ToJson());
		readedListValues.Add(objectJson[0][indexObject]["ewRange"].ToString());
		readedListValues.Add(objectJson[0][indexObject]["ewInaccuracy"].ToJson());
		readedListValues.Add(objectJson[0][indexObject]["ewFireRate"].ToString());
		readedListValues.Add(objectJson[0][indexObject]["ewBurstShots"].ToString());
		readedListValues.Add(objectJson[0][indexObject]["ewForce"].ToString());
		readedListValues.Add(objectJson[0][indexObject]["ewDamage"].ToString());
		readedListValues.Add(objectJson[0][indexObject]["ewMaxBullets"].ToString());
		readedListValues.Add(objectJson[0][indexObject]["ewFlashTime"].ToString());
		readedListValues.Add(objectJson[0][indexObject]["ewRandomShots"].ToString());
		readedListValues.Add(objectJson[0][indexObject]["maxHealth"].ToString());




		Debug.Log("Json Array Count NEW: " + readedListValues.Count);
		Debug.Log("enemyCustomKeys Array Count NEW: " + enemyCustomKeys.Count);


		// Example line: "Speed Walk: 3.5" for a walk speed of 3.5.
		formattedValues = string.Empty;
		
		for (int i = 0; i < readedListValues.Count; i++)
		{
			formattedValues += (enemyCustomKeys[i] + ": " + readedListValues[i] + "\n");
		}
		
		Debug.Log("FormattedData NEW: " + formattedValues);
		




	}

	/// <summary>
	/// Mirrors GetFormatedString for oldObject.json, writing readedListValues1 and
	/// formattedValues1.
	/// </summary>
	public void GetFormatedString1(int indexObject)
	{

		
		
		readedListValues1.Clear();

		Debug.Log("List Index: " + indexObject);
		Debug.Log("Number of Objects OLD: " + objectJson1[0].Count);

	
		readedListValues1.Add(objectJson1[0][indexObject]["type"].ToString());
		readedListValues1.Add(objectJson1[0][indexObject]["name"].ToString());
		readedListValues1.Add(objectJson1[0][indexObject]["layer"].ToString());
		readedListValues1.Add(objectJson1[0][indexObject]["tag"].ToString());
		readedListValues1.Add(objectJson1[0][indexObject]["position"][0].ToString());
		readedListValues1.Add(objectJson1[0][indexObject]["position"][1].ToString());
		readedListValues1.Add(objectJson1[0][indexObject]["position"][2].ToString());
		readedListValues1.Add(objectJson1[0][indexObject]["rotation"][0].ToString());
		readedListValues1.Add(objectJson1[0][indexObject]["rotation"][1].ToString());
		readedListValues1.Add(objectJson1[0][indexObject]["rotation"][2].ToString());
		readedListValues1.Add(objectJson1[0][indexObject]["scale"][0].ToString());
		readedListValues1.Add(objectJson1[0][indexObject]["scale"][1].ToString());
		readedListValues1.Add(objectJson1[0][indexObject]["scale"][2].ToString());
		readedListValues1.Add(objectJson1[0][indexObject]["radius"].ToString());
		readedListValues1.Add(objectJson1[0][indexObject]["height"].ToString());
		readedListValues1.Add(objectJson1[0][indexObject]["baseOffset"].ToString());
		readedListValues1.Add(objectJson1[0][indexObject]["speed"].ToString());
		readedListValues1.Add(objectJson1[0][indexObject]["angularSpeed"].ToString());
		readedListValues1.Add(objectJson1[0][indexObject]["acceleration"].ToString());
		readedListValues1.Add(objectJson1[0][indexObject]["stoppingDistance"].ToString());
		readedListValues1.Add(objectJson1[0][indexObject]["autoBreaking"].ToString());
		readedListValues1.Add(objectJson1[0][indexObject]["obstacleAvoidancePriority"].ToString());
		readedListValues1.Add(objectJson1[0][indexObject]["sWalk"].ToString());
		readedListValues1.Add(objectJson1[0][indexObject]["sRun"].ToString());
		readedListValues1.Add(objectJson1[0][indexObject]["sRotation"].ToString());
		readedListValues1.Add(objectJson1[0][indexObject]["bAttack"].ToString());
		readedListValues1.Add(objectJson1[0][indexObject]["bexplode"].ToString());
		readedListValues1.Add(objectJson1[0][indexObject]["dStop"].ToString());
		readedListValues1.Add(objectJson1[0][indexObject]["dAttack"].ToString());
		readedListValues1.Add(objectJson1[0][indexObject]["dFollow"].ToString());
		readedListValues1.Add(objectJson1[0][indexObject]["dListen"].ToString());
		readedListValues1.Add(objectJson1[0][indexObject]["pAttackRange"].ToJson());
		readedListValues1.Add(objectJson1[0][indexObject]["ewRange"].ToString());
		readedListValues1.Add(objectJson1[0][indexObject]["ewInaccuracy"].ToJson());
		readedListValues1.Add(objectJson1[0][indexObject]["ewFireRate"].ToString());
		readedListValues1.Add(objectJson1[0][indexObject]["ewBurstShots"].ToString());
		readedListValues1.Add(objectJson1[0][indexObject]["ewForce"].ToString());
		readedListValues1.Add(objectJson1[0][indexObject]["ewDamage"].ToString());
		readedListValues1.Add(objectJson1[0][indexObject]["ewMaxBullets"].ToString());
		readedListValues1.Add(objectJson1[0][indexObject]["ewFlashTime"].ToString());
		readedListValues1.Add(objectJson1[0][indexObject]["ewRandomShots"].ToString());
		readedListValues1.Add(objectJson1[0][indexObject]["maxHealth"].ToString());




		Debug.Log("Json Array Count OLD: " + readedListValues1.Count);
		Debug.Log("enemyCustomKeys Array Count OLD: " + enemyCustomKeys.Count);


		formattedValues1 = string.Empty;
		for (int i = 0; i < readedListValues1.Count; i++)
		{
			formattedValues1 += (enemyCustomKeys[i] + ": " + readedListValues1[i] + "\n");
		}
		Debug.Log("FormattedData OLD: " + formattedValues1);
		


	}



	/// <summary>
	/// Marks each field equal or not equal by comparing the two value lists as text at the same
	/// position, so both formatting methods must have run first. The comparison is exact text, so
	/// 0.5 and 0.50 would count as not equal.
	/// </summary>
	public void CompareObjects()
	{
	
		comparisonString = string.Empty;


		for (int i = 0; i < readedListValues.Count; i++)
		{
			if (readedListValues[i] == readedListValues1[i])
			{
				comparisonString +=(enemyCustomKeys[i] + " values are equal! \n");
			}
			else
			{
				comparisonString +=(enemyCustomKeys[i] + " values are NOT equal! \n");
			}
		}

	}


}
