/*
 * Builds a level-select test screen. Start asks LevelDatabase for the level names and error texts,
 * then lays one button per level on a grid between two marker objects. Each button's collider is
 * named after its level index, so a click in Update can raise a ray, parse that name back and
 * start the battle scene at that level through PlayerInfo and LoadingScreen. Start also loads
 * levels 1 and 2 and creates each enemy they reference, as a debug check.
 */
using UnityEngine;

public class LevelTestingSceneScript : MonoBehaviour {


	public GameObject nappi;
	
	private LevelDatabase levels;

	// Use this for initialization
	void Start ()
	{
		GameObject gm = GameObject.Find("GameManager");
		
		gm.GetComponent<LoadingScreen>().preloadLoadingScreen();
		
		levels = this.gameObject.GetComponent<LevelDatabase>();
		
		
		//dummies
		int[] aa = new int[1];
		// These arrays are passed by ref. bb and cc are read for every index below cnt, so the
		// call must leave them with at least cnt entries.
		string[] bb = new string[1];
		string[] cc = new string[1];
		//käydään läpi levelit
		int cnt = levels.get_number_of_levels(ref aa, ref bb, ref cc);
		
		
		//dynamically create all the level objects
		Transform leftup = GameObject.Find("upleft").transform;
		// The two markers are the first and last grid cells. Their positions give the grid's span
		// and their scale gives the cell size.
		Transform rightdown = GameObject.Find("downright").transform;
		
		//invactivatoidaan esimerkit
		leftup.gameObject.SetActive(false);
		rightdown.gameObject.SetActive(false);
		
		//laskutoimin
		Vector3 direction = rightdown.position - leftup.position;
		// Cells are 1.1 times the marker scale, so there is a 10% gap. For example, a span of 4
		// with scale 1 gives (int)(4/1.1)+1 = 4 columns.
		int xcnt = (int)(direction.x / (leftup.localScale.x * 1.1f)) + 1;
		int ycnt = (int)(Mathf.Abs(direction.y) / (leftup.localScale.y * 1.1f)) + 1;
		
		//direction jaetaan vastaavasti
		direction.x = direction.x * (1.0f/(xcnt-1));
		// The span is turned into a per-step offset: 4 over 3 gaps gives 1.333 per column.
		direction.y = direction.y * (1.0f/(ycnt-1));
		
		int follow = 0;
		// follow is the column index and updown is the row index. The row only steps when a column
		// wraps.
		int updown = 0;
		
		for (int i=0; i<cnt; i++)
		{
			//luo uusi lääntti
			GameObject s = (GameObject) Instantiate(nappi);
			
			//oikea offsetti
			s.transform.position = leftup.position + new Vector3(direction.x*follow, direction.y*updown, 0);
			
			//level-id
			GameObject collider = s.transform.Find("collider").gameObject;
			// Update reads this name with int.Parse to find the clicked level, so it must stay the
			// plain index.
			collider.name = i.ToString();
			
			//leveltextin laitto
			TextMesh lt = s.transform.Find("leveltext").GetComponent<TextMesh>();
			lt.text = bb[i] + " (" + i.ToString() + ")";
			
			
			//koitasin erottaa errortextin.
			if (cc[i] != string.Empty)
			{
				GameObject background_quad = s;
				// A non-empty error text marks the level: its background turns red and the text is
				// shown.
				background_quad.GetComponent<SpriteRenderer>().color = new Color(1.0f, 0.0f, 0.0f, 1.0f);
				
				
				GameObject etext = s.transform.Find("errortext").gameObject;				
				TextMesh tm = etext.GetComponent<TextMesh>();
				tm.text = cc[i];
			}
	
			
			
			//inkrementaalit
			follow++;
			if (follow >= xcnt)
			{
				follow = 0;
				// The column wraps at xcnt, so level i sits at column i % xcnt and row i / xcnt.
				updown++;
			}
		}
		
		//ainoastaan debuggausta varten.
		//tarkasta levelien läpi kentatvastaan facinganimation varalta.
		analyze_levels();
	}
	
	
	
	
	// Update is called once per frame
	void Update ()
	{
		//PC debug
		if (Application.platform != RuntimePlatform.Android && Input.GetKeyDown(KeyCode.F2))
		{
			CardDatabase.show_card_statistics();
		}
		
		
		
		if (Input.GetMouseButtonDown(0))
		{
			Ray screencast = gameObject.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
			RaycastHit hitinfo;

			// Only colliders tagged "Respawn" within 100 units count as level buttons.
			if (Physics.Raycast(screencast, out hitinfo, 100.0f) && hitinfo.collider.tag == "Respawn")
			{
				int levelnumber = -999;
				levelnumber = int.Parse(hitinfo.collider.gameObject.name);
				go_to_level(levelnumber);
			}
		}
	}
	
	
	private void go_to_level(int levelnumber)
	{
		PlayerInfo playerinfo = GameObject.Find("GameManager").GetComponent<PlayerInfo>();
		
		
		Debug.Log("AVATAAN KENTTÄ=" + levelnumber);


		//asetetaan nykyinen kenttä
		playerinfo.setCurrentLevel(levelnumber, "LevelTestingSceneScript");
		// The stage is reset to 0, so the chosen level starts from its first stage.
		playerinfo.setCurrentStage(0, "LevelTestingSceneScript");


		Debug.Log("LevelTestingSceneScript:current level=" + GameObject.Find("GameManager").GetComponent<PlayerInfo>().getCurrentLevel());

		
		//preloadataan ja siirrytään battlescene ruutuun.
		GameObject.Find("GameManager").GetComponent<LoadingScreen>().setLevelToLoad("BattleScene", 1);
		
	}
	
	
	
	private void analyze_levels()
	{
		//haetaan levelitelmattomia
		for (int l=1; l < 3; l++)
		{
			Debug.Log("****ANALYSOIDAAN kenttä " + l);
			
			int levsize = 1;
			int lcnt = 0;
			int[,] lvl = new int[1,1];
			int[] dummy = new int[1];
			string dummy2 = string.Empty;
			LevelDatabase.VICTORY_CONDITION vc = LevelDatabase.VICTORY_CONDITION.NOT_SET;
			
			
			//dummies
			string er = string.Empty;
			
			
			// load_level fills levsize and the square grid lvl.
			levels.load_level(l, ref levsize, ref lvl, ref lcnt, ref dummy, ref vc, ref dummy2, ref er);
			
			for (int y=0; y < levsize; y++)
			{
				for (int x=0; x < levsize; x++)
				{
					// Negative cells are empty. Any other value is an index into levels.enemies.
					if (lvl[x,y] >= 0)
					{
						GameObject e = Instantiate(levels.enemies[lvl[x,y]], transform);
						Debug.Log("INSTANTIOITIIN lev=" + l + " (" + x + "," + y + ")=" + e.name);
						// The enemy is created and destroyed at once, so each referenced prefab is
						// checked and logged without staying in the scene.
						Destroy(e);
					}
				}
			}
		}
	}
	
}
