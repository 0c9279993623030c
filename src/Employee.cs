/*
 * Controls one office worker: its sprite poses, walking between map nodes, desk tasks, morale,
 * timed effects and scripted talks. The state lives in the strings pStatus ("idle", "walking",
 * "working") and pTask, plus the pTaskAssigned and pTaskComplete flags. Commands such as Sell,
 * Study, Advertise, StartMotivate and StartFire store a task. A walking employee takes the task up
 * only when WalkComplete runs at the end of a HOTween path or iTween chain and dispatches on
 * pTask. JTimer components call PlayIdle, DepleteEnergy and the effect and leave counters by name,
 * and dialogue boxes name the method to run next. Start caches the components and timers that most
 * other methods read.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public partial class Employee : MonoBehaviour
{
	//employee variables
	public int pID;
	/// <summary>
	/// Chooses the status box ("Status Box " + pType), the dialogue rows ("fire3", "introduce3" and
	/// so on) and the face shown in dialogues.
	/// </summary>
	public int pType;
	/// <summary>
	/// Index into Office.pDeskDirection and the number in the map node names "deskN", "deskNUp" and
	/// "deskNTalk".
	/// </summary>
	public int pDesk;
	public int pYOffset;
	/// <summary>
	/// Passed as the speed to both HOTween (speed-based) and iTween walks.
	/// </summary>
	public int pSpeed;
	/// <summary>
	/// Salary per stat point, used by SetSalary and by the raise in StudyEffects.
	/// </summary>
	public int pSalaryPerPoint = 150;
	/// <summary>
	/// Compared before a walk clip is replayed, so a clip that is already running is not restarted;
	/// AnimationComplete also reads it.
	/// </summary>
	public string pCurrentAnimation;
	/// <summary>
	/// Name of the map node the employee is at, or is walking to: WalkTo sets the destination
	/// before the walk starts.
	/// </summary>
	public string pCurrentNode;
	/// <summary>
	/// Remaining nodes of an iTween walk; NextWalk shifts one off the front per leg.
	/// </summary>
	private UnityScript.Lang.Array pWalkPath;
	/// <summary>
	/// True sends walks through one HOTween path tween; false chains one iTween move per node.
	/// </summary>
	public bool pUseHotween;
	/// <summary>
	/// Set when a HOTween walk starts, so that LateUpdate skips its depth write for one frame.
	/// </summary>
	public bool pIgnoreDepthChange;

	//informational variables
	public bool pIsNew;
	public bool pIsBoss;
	/// <summary>
	/// JOnClick ignores clicks while this is false; it is cleared during intros, firing, vacation
	/// and leave.
	/// </summary>
	public bool pIsClickable;
	/// <summary>
	/// Opportunity found by research; "none" means nothing was earned.
	/// </summary>
	public string pOpportunityEarned;
	/// <summary>
	/// Cash from the last sale, rolled in ActionComplete and shown in GiveReport before SellEffects
	/// pays it.
	/// </summary>
	private int pSellCashEarned;
	/// <summary>
	/// Points gained by the last study; GetStatIncrease sets it.
	/// </summary>
	private int pStatIncrease;
	/// <summary>
	/// Energy given by the last motivation; GetMoraleBoost sets it.
	/// </summary>
	private float pMotivateIncrease;
	/// <summary>
	/// Popularity gain of the last advert, as a fraction up to 0.99.
	/// </summary>
	private float pPopularityIncrease;
	/// <summary>
	/// Product ID for advertising tasks; CancelProductTask, StopAdvertising and the reports read
	/// it, while pTaskVar holds the medium.
	/// </summary>
	public string pProductIncrease;
	//dimension variables
	public float pDepthChange;
	/// <summary>
	/// Pixel size from SetSize, cut to whole numbers.
	/// </summary>
	public int pWidth;
	public int pHeight;

	//status variables
	public string pStatus;
	/// <summary>
	/// True while the employee has a job that WalkComplete must dispatch; false makes WalkComplete
	/// seat the employee.
	/// </summary>
	public bool pTaskAssigned;
	/// <summary>
	/// Free-form task key. Values that match no case, such as "changeMe", "none" or "", act as "no
	/// task".
	/// </summary>
	public string pTask;
	/// <summary>
	/// Task argument: a string for study, research, sell and advertise, or the target's pID for
	/// motivation. It is compared with Boo equality in CancelProductTask.
	/// </summary>
	public object pTaskVar;
	/// <summary>
	/// True once the work is done; Idle and the motivate checks read it.
	/// </summary>
	public bool pTaskComplete;

	//game stat and salary variables
	public string pName;
	public string pGender;
	public int pResearch;
	public int pSell;
	public int pAdvertise;
	public int pMotivate;
	/// <summary>
	/// Morale from 0 to 100. AdjustEnergy clamps it, and reaching 0 triggers MoraleDepleted.
	/// </summary>
	public float pEnergy;
	public int pSalary;
	/// <summary>
	/// Set on an employee while a colleague is motivating it, and cleared by RemoveMotivated.
	/// </summary>
	public bool pMotivateFreeze;

	//component variables
	private tk2dAnimatedSprite pCompAnimatedSprite;
	private GameState pCompGameState;
	private JObject pCompJObject;
	public JMap pCompMap;
	/// <summary>
	/// The employee being motivated. RemoveMotivated, IsMotivating and the motivate report all read
	/// its Employee component.
	/// </summary>
	private GameObject pMotivateEmployee;
	private GameObject pStatusBox;
	public StatusBox pCompStatusBox;

	//object variables
	public GameObject pEmployee;
	public GameObject pIcon;
	public GameObject pDialogueBox;
	public GameObject pOpportunityBox;

	//necessary timers
	private JTimer pAnimationTimer;
	/// <summary>
	/// Counts phoneHandDown frame events; PlayAnimation resets it to 0.
	/// </summary>
	private int pAnimationLoopCounter;
	private JTimer pEnergyTimer;

	//effect variables
	public string pEffect;
	public string pEffectVar;
	private JTimer pEffectTimer;
	/// <summary>
	/// Seconds the timed effect has left; DepleteEffectCounter lowers it once per tick.
	/// </summary>
	public int pEffectCounter;

	//leave variables
	private JTimer pLeaveTimer;
	/// <summary>
	/// Seconds left away on leave; PlayIdle does nothing while it is above zero.
	/// </summary>
	public int pLeaveCounter;

	//particle variables
	public GameObject pExclamationPoint;
	public GameObject pParticleSmiley;
	public GameObject pParticleEffect;
	/// <summary>
	/// Template level-up particle; StatEffect swaps in a fresh inactive clone each time it fires.
	/// </summary>
	public GameObject pParticleLevelUp;

	//offset variables
	public Vector3 pPreviousPoint;
	/// <summary>
	/// Child sprite offsets for each pose. The x value is mirrored when the desk does not face "R".
	/// </summary>
	public Vector2 pSitOffset;
	public Vector2 pPhoneOffset;
	public Vector2 pReadOffset;
	public Vector2 pWorkOffset;
	public Vector2 pIconSitOffset;
	public Vector2 pIconWalkOffset;

	/// <summary>
	/// Unity calls this once. Every other method depends on the components and timers it sets up.
	/// </summary>
	public virtual void Start()
	{
		//get components
		pCompAnimatedSprite = (tk2dAnimatedSprite)pEmployee.GetComponent(typeof(tk2dAnimatedSprite));
		// Needs a scene object named exactly "GameState".
		pCompGameState = (GameState)GameObject.Find("GameState").GetComponent(typeof(GameState));
		pCompJObject = (JObject)GetComponent(typeof(JObject));
		pCompMap = (JMap)pCompGameState.pOffice.GetComponent(typeof(JMap));

		//set timers
		pAnimationTimer = (JTimer)gameObject.AddComponent(typeof(JTimer));
		pEnergyTimer = (JTimer)gameObject.AddComponent(typeof(JTimer));
		pEffectTimer = (JTimer)gameObject.AddComponent(typeof(JTimer));
		pLeaveTimer = (JTimer)gameObject.AddComponent(typeof(JTimer));
		SetAnimationTimer();
		SetEnergyTimer();
		SetEffectTimer();
		SetLeaveTimer();
		SetStatusBox();

		//hook animation events
		pCompAnimatedSprite.animationEventDelegate = AnimationTrigger;
		pCompAnimatedSprite.animationCompleteDelegate = AnimationComplete;

		// Bosses and new hires start out of sight and walk in later. Everyone else sits down.
		if (pIsBoss || pIsNew)
			Disappear();
		else
			Idle(false);
	}
	/// <summary>
	/// Each employee type has its own status box, found by name, which is told which employee it
	/// shows.
	/// </summary>
	public virtual void SetStatusBox()
	{
		//find game objects
		pStatusBox = GameObject.Find("Status Box " + pType);
		pCompStatusBox = (StatusBox)pStatusBox.GetComponent(typeof(StatusBox));
		pCompStatusBox.SetEmployee(this.gameObject);
	}
	/// <summary>
	/// Extents are half sizes, so they are doubled: extents.x of 12.7 gives a width of 25.
	/// </summary>
	public virtual void SetSize()
	{
		pWidth = (int)(pCompAnimatedSprite.GetBounds().extents.x * 2);
		pHeight = (int)(pCompAnimatedSprite.GetBounds().extents.y * 2);
	}


	/// <summary>
	/// Moves the child sprite within the root for a pose and places the icon and the exclamation
	/// mark. Desks facing "R" use the offset x as it is, and others use its negative.
	/// </summary>
	public virtual void SetOffset(string offsetType)
	{
		//stop opening animation
		if (pType == 1)
			print("SetOffset called for " + offsetType);

		// Stops any running iTween on the exclamation mark before it is moved.
		iTween.Stop(pExclamationPoint);
		Vector3 position;
		switch (offsetType)
		{
			case "sit":
				position = pEmployee.transform.localPosition;
				if (((Office)pCompGameState.pOffice.GetComponent(typeof(Office))).pDeskDirection[pDesk] == "R")
					position.x = pSitOffset.x;
				else
					position.x = pSitOffset.x * -1;
				position.y = pSitOffset.y;
				pEmployee.transform.localPosition = position;
				pIcon.transform.localPosition = pIconSitOffset;
				pExclamationPoint.transform.localPosition = pIconSitOffset;
				break;
			case "sell":
				position = pEmployee.transform.localPosition;
				if (((Office)pCompGameState.pOffice.GetComponent(typeof(Office))).pDeskDirection[pDesk] == "R")
					position.x = pPhoneOffset.x;
				else
					position.x = pPhoneOffset.x * -1;
				position.y = pPhoneOffset.y;
				pEmployee.transform.localPosition = position;
				pIcon.transform.localPosition = pIconSitOffset;
				pExclamationPoint.transform.localPosition = pIconSitOffset;
				break;
			case "read":
				position = pEmployee.transform.localPosition;
				if (((Office)pCompGameState.pOffice.GetComponent(typeof(Office))).pDeskDirection[pDesk] == "R")
					position.x = pReadOffset.x;
				else
					position.x = pReadOffset.x * -1;
				position.y = pReadOffset.y;
				pEmployee.transform.localPosition = position;
				pIcon.transform.localPosition = pIconSitOffset;
				pExclamationPoint.transform.localPosition = pIconSitOffset;
				break;
			// Takes x from the phone offset and y from the work offset.
			case "work":
				position = pEmployee.transform.localPosition;
				if (((Office)pCompGameState.pOffice.GetComponent(typeof(Office))).pDeskDirection[pDesk] == "R")
					position.x = pPhoneOffset.x;
				else
					position.x = pPhoneOffset.x * -1;
				position.y = pWorkOffset.y;
				pEmployee.transform.localPosition = position;
				pIcon.transform.localPosition = pIconSitOffset;
				pExclamationPoint.transform.localPosition = pIconSitOffset;
				break;
			case "advertise":
				position = pEmployee.transform.localPosition;
				if (((Office)pCompGameState.pOffice.GetComponent(typeof(Office))).pDeskDirection[pDesk] == "R")
					position.x = pPhoneOffset.x;
				else
					position.x = pPhoneOffset.x * -1;
				position.y = pPhoneOffset.y;
				pEmployee.transform.localPosition = position;
				pIcon.transform.localPosition = pIconSitOffset;
				pExclamationPoint.transform.localPosition = pIconSitOffset;
				break;
			// While walking, the sprite sits on the root itself, and the icons use the walk
			// offset.
			case "walk":
				pEmployee.transform.localPosition = new Vector2(0, 0);
				pIcon.transform.localPosition = pIconWalkOffset;
				pExclamationPoint.transform.localPosition = pIconWalkOffset;
				break;
		}
		((Exclamation)pExclamationPoint.GetComponent(typeof(Exclamation))).Point(pIconSitOffset);
		// Keeps the icon at local z -1, whichever case set it.
		Vector3 iconPosition = pIcon.transform.localPosition;
		iconPosition.z = -1;
		pIcon.transform.localPosition = iconPosition;
	}

	//Idle/Working Functions
	public virtual int AtDesk()
	{
		// Returns 1 or 0. A motivator is away at a colleague's desk, so motivation does not count
		// as being at the desk.
		if ((pStatus == "working" && pTask != "motivate") || pStatus == "idle") //if working at desk or idle
			return 1;
		else
			return 0;
	}
	/// <summary>
	/// If the map is not cached yet, this waits one frame and then carries on.
	/// </summary>
	public virtual IEnumerator Sit()
	{
		//wait for map to be ready
		if (pCompMap == null)
			yield return null;

		//hang out at desk
		SetPosition("desk" + pDesk);


		pCurrentNode = "desk" + pDesk;
		SetSize();

		// Faces the desk and snaps the root to whole units.
		SetSitDirection();
	}
	public virtual void SetSitDirection()
	{
		// A fired boss keeps the facing of its walk.
		if (pTask == "bossFired") //overrride direction if leaving
			return;

		// Writes 180 or 0 straight into the rotation's y component, depending on which way the
		// desk faces.
		Quaternion rotation = pEmployee.transform.rotation;
		if (((Office)pCompGameState.pOffice.GetComponent(typeof(Office))).pDeskDirection[pDesk] == "R")
		{
			rotation.y = 180;
		}
		else
		{
			rotation.y = 0;
		}
		pEmployee.transform.rotation = rotation;
		Vector3 position = transform.localPosition;
		// Rounding x and y to whole units keeps the seated sprite on the pixel grid.
		position.x = Mathf.Round(position.x);
		position.y = Mathf.Round(position.y);
		transform.localPosition = position;

	}
	public virtual void SetMotivateDirection()
	{
		Quaternion rotation = pEmployee.transform.rotation;
		// Faces the way the target's desk faces, not this employee's own desk.
		if (((Office)pCompGameState.pOffice.GetComponent(typeof(Office))).pDeskDirection[((Employee)pMotivateEmployee.GetComponent(typeof(Employee))).pDesk] == "R")
		{
			rotation.y = 180;
		}
		else
		{
			rotation.y = 0;
		}
		pEmployee.transform.rotation = rotation;
	}

	//Study Functions
	public virtual void Study(string studyType)
	{
		// The task is stored before the status check. A walking employee starts it later, when
		// WalkComplete calls Study again with pStatus set to "changeme".
		pTaskAssigned = true;
		pTask = "study";
		pTaskVar = studyType;
		((TabMenu)pCompGameState.pTabsMenu.GetComponent(typeof(TabMenu))).Close();


		// While walking, only the task is recorded: the animation and the status box wait for
		// arrival.
		if (pStatus != "walking")
		{
			PlayAnimation("read");
			pCompStatusBox.SetAction("study", studyType);
			pStatus = "working";

		}
		// Runs even while walking; SetOffset("walk") in WalkTo or the later call decides the final
		// pose.
		SetOffset("read");

	}

	//Sell Functions
	public virtual void Research(string researchType)
	{
		pTaskAssigned = true;
		pTask = "research";
		pTaskVar = researchType;
		((TabMenu)pCompGameState.pTabsMenu.GetComponent(typeof(TabMenu))).Close();

		if (pStatus != "walking")
		{
			// Plays phonePickup; AnimationComplete then chains it into the phoneTalk loop.
			PlayAnimation("phonePickup");
			pCompStatusBox.SetAction("research", researchType);
			pStatus = "working";


		}
		SetOffset("sell");

	}
	public virtual void Sell(string productID)
	{
		pTaskAssigned = true;
		pTask = "sell";
		pTaskVar = productID;
		((TabMenu)pCompGameState.pTabsMenu.GetComponent(typeof(TabMenu))).Close();

		// Unlike Study and Research, the pose is set only when the employee is not walking.
		if (pStatus != "walking")
		{
			SetOffset("sell");
			PlayAnimation("phonePickup");
			pCompStatusBox.SetAction("sell", productID);
			pStatus = "working";

		}

	}

	//Advertise Functions
	public virtual void Advertise(int type)
	{
		string typeName = null;
		// Maps medium codes 0 to 5 to their names. Any other code passes null on.
		switch (type)
		{
			case 0:
				typeName = "newspaper";
				break;
			case 1:
				typeName = "magazine";
				break;
			case 2:
				typeName = "billboard";
				break;
			case 3:
				typeName = "radio";
				break;
			case 4:
				typeName = "internet";
				break;
			case 5:
				typeName = "television";
				break;
		}
		Advertise(typeName);
	}
	/// <summary>
	/// Takes the medium name; the product comes from pProductIncrease.
	/// </summary>
	public virtual void Advertise(string type)
	{
		pTaskVar = type;
		pTaskAssigned = true;
		pTask = "advertise";
		((TabMenu)pCompGameState.pTabsMenu.GetComponent(typeof(TabMenu))).Close();


		if (pStatus != "walking")
		{
			PlayAnimation("phonePickup");
			pCompStatusBox.SetAction("advertise", type);
			pStatus = "working";

		}
		SetOffset("advertise");
	}

	//Cancel Task Functions
	public virtual void RemoveTask()
	{
		// "changeMe" matches no task case, so dispatching code treats it as no task.
		pTask = "changeMe";
		pTaskAssigned = false;
	}

	//Motivate Functions
	public virtual void StartMotivate(GameObject employee)
	{

		Employee compEmployee = (Employee)employee.GetComponent(typeof(Employee));

		//if walking, change task to reverse
		if (pStatus == "walking")
		{
			pTask = "motivateWalking";
		}
		else
		{
			pCompAnimatedSprite.Stop();
			// Walks start from the desk's Up node, so the employee is moved there first.
			SetPosition("desk" + pDesk + "Up");
			this.WalkTo("desk" + compEmployee.pDesk + "Talk");

			pTask = "motivate";
		}

		pTaskAssigned = true;
		pTaskVar = compEmployee.pID;
		pMotivateEmployee = employee;
		((TabMenu)pCompGameState.pTabsMenu.GetComponent(typeof(TabMenu))).Close();

		// Adds the target's ID and freezes it. RemoveMotivated later removes every copy of that ID
		// and lifts the freeze.
		pCompGameState.pMotivatedEmployees.Add(((Employee)pMotivateEmployee.GetComponent(typeof(Employee))).pID);
		((Employee)pMotivateEmployee.GetComponent(typeof(Employee))).pMotivateFreeze = true;
	}
	/// <summary>
	/// Called by WalkComplete on arriving at the colleague's Talk node.
	/// </summary>
	public virtual void Motivate()
	{
		PlayAnimation("talkBack");

		pCompStatusBox.SetAction("motivate", Convert.ToString(pTaskVar));

		SetMotivateDirection();
		pStatus = "working";

		//reset charater depth
		Vector3 position = transform.localPosition;
		// Restores the depth saved when the employee left its own desk.
		position.z = pDepthChange;
		transform.localPosition = position;
	}

	//Fire Functions
	public virtual void StartFire()
	{
		// Still walking in for an intro: the task is switched, and arrival at desk0Talk then runs
		// FireTalk.
		if (pTaskAssigned && pTask == "introduce")
		{
			//start firing process
			pTask = "fireTalk";
		}
		else if (pTaskAssigned && pTask == "introduceSit")
		{
			//start firing process
			pTask = "fireSit";
			pTaskAssigned = true;
		}
		else if (pTask == "motivate")
		{
			RemoveMotivated();

			pIsClickable = false;
			if (pExclamationPoint.activeSelf)
				pExclamationPoint.SetActive(false);
			if (pStatusBox.activeSelf)
				pStatusBox.SetActive(false);

			pTask = "motivateFire";
			pTaskAssigned = true;

			if (pStatus == "walking")
			{
				pTask = "motivateFire";
				pTaskAssigned = true;
			}
			else
				StartCoroutine(WaitAndWalk(pCompGameState.pEnterName, "desk0Talk"));

		}
		else
		{
			//cancel task
			CancelTask();

			pTask = "fireTalk";
			pTaskAssigned = true;

			if (pStatus != "walking")
				StartCoroutine(WaitAndWalk(pCompGameState.pEnterName, "desk0Talk"));
		}
	}
	/// <summary>
	/// Polls every frame until both the given panel and the opportunity panel are closed, then
	/// walks.
	/// </summary>
	public virtual IEnumerator WaitAndWalk(GameObject activeObject, string walkTo)
	{
		//wait for conversation to start before walking
		while (activeObject.activeSelf || pCompGameState.pOpportunity.activeSelf)
			yield return null;
		// A seated employee is moved to its Up node first, because paths start there.
		if (pCurrentNode == "desk" + pDesk)
			SetPosition("desk" + pDesk + "Up");
		WalkTo(walkTo);
	}
	public virtual IEnumerator FireTalk()
	{
		// While the goal panel is up, the employee walks to its desk's Up node. WalkComplete then
		// finds "fireTalk" away from desk0Talk and sends it back, so it paces until the panel
		// closes.
		if (Promotion())
		{
			WalkTo("desk" + pDesk + "Up");
			yield break;
		}

		while (TutorialWait())
			yield return null;

		//set message
		string dialogueText = JFunc.GetData("dialogue", "fire" + pType.ToString(), "dialogue");
		string result = JFunc.GetData("dialogue", "fire" + pType.ToString(), "result");

		((EmployeeCard)pCompGameState.pEmployeeCard.GetComponent(typeof(EmployeeCard))).Close();



		//set dialogue box
		DialogueBox dialogueBox = (DialogueBox)pDialogueBox.GetComponent(typeof(DialogueBox));


		// The dialogue box receives FireLeave as its target function.
		Hashtable options = new Hashtable {
			{ "dialogue", dialogueText }, { "result", result }, { "face", pType }, { "name", pName },
			{ "targetObject", this.gameObject }, { "targetFunction", "FireLeave" }
		};
		dialogueBox.AddDialogue(options);
		((DialogueBox)pDialogueBox.GetComponent(typeof(DialogueBox))).Open();

	}
	public virtual void FireLeave()
	{
		// WalkComplete handles "fireLeave" at the door by calling Kill.
		pTask = "fireLeave";
		WalkTo("door");
	}

	//Vacation Functions
	public virtual void MoraleDepleted()
	{
		string previousTask = pTask;
		switch (previousTask)
		{
			// A motivator is cleared flag by flag, because CancelTask's motivate branch would walk
			// it home or reverse its walk.
			case "motivate":
				//if motivating, have to cancel motivation manually
				pTaskComplete = false;
				pTaskAssigned = false;
				pCompStatusBox.CancelTask();
				((EmployeeCard)pCompGameState.pEmployeeCard.GetComponent(typeof(EmployeeCard))).UpdateCard();
				RemoveMotivated();
				break;
			default:
				//for all other tasks
				CancelTask();
				break;
		}
		// Drops any active effect without a message; RemoveEffect(false) still waits for an open
		// message box.
		StartCoroutine(RemoveEffect(false));
		Sounds.Hire();

		pTask = "vacationTalk";
		pTaskVar = "morale";
		pTaskAssigned = true;
		pIsClickable = false;
		//reset task counter
		((EmployeeCard)pCompGameState.pEmployeeCard.GetComponent(typeof(EmployeeCard))).UpdateCard();
		// A motivator is already away from its desk, so only seated employees move to the Up node.
		if (previousTask != "motivate") //if not motivating
			SetPosition("desk" + pDesk + "Up");
		WalkTo("desk0Talk");
		((EmployeeCard)pCompGameState.pEmployeeCard.GetComponent(typeof(EmployeeCard))).Close();


	}
	public virtual IEnumerator VacationTalk()
	{
		while (TutorialWait())
			yield return null;

		//set message
		string dialogueText = JFunc.GetData("dialogue", "moraleDepleted", "dialogue");
		string result = JFunc.GetData("dialogue", "moraleDepleted", "result");

		((EmployeeCard)pCompGameState.pEmployeeCard.GetComponent(typeof(EmployeeCard))).Close();



		//set dialogue box
		DialogueBox dialogueBox = (DialogueBox)pDialogueBox.GetComponent(typeof(DialogueBox));


		// The dialogue box receives VacationLeave as its target function.
		Hashtable options = new Hashtable {
			{ "dialogue", dialogueText }, { "result", result }, { "face", pType }, { "name", pName },
			{ "targetObject", this.gameObject }, { "targetFunction", "VacationLeave" }
		};
		dialogueBox.AddDialogue(options);
		((DialogueBox)pDialogueBox.GetComponent(typeof(DialogueBox))).Open();

	}
	public virtual void VacationLeave()
	{
		pTask = "vacationLeave";
		WalkTo("door");
		// Takes this employee out of GameState's motivation bookkeeping.
		pCompGameState.RemoveMotivate(pID);
	}
	public virtual void VacationExit()
	{
		// Away on the "moraleLeave" effect. When it runs out, RemoveEffect calls VacationReturn.
		Disappear();
		SetEffect("moraleLeave", "0", 20);
	}
	public virtual void VacationReturn()
	{
		// Back in through the door. The task is unassigned, so WalkComplete sits the employee down.
		pTaskAssigned = false;
		pIsClickable = true;
		Reappear();
		WalkTo("desk" + pDesk + "Up");
	}
	/// <summary>
	/// Started by SetEffect when an effect comes with leave time. It releases what the current task
	/// holds in GameState and then walks to the door.
	/// </summary>
	public virtual IEnumerator Leave()
	{

		// Each case frees what the task holds in GameState before the employee walks away.
		switch (pTask)
		{
			case "sell":
				pCompGameState.StopSelling(Convert.ToString(pTaskVar));
				break;
			case "advertise":
				pCompGameState.StopAdvertising(pProductIncrease);
				break;
			case "motivate":
				RemoveMotivated();
				break;
		}

		//catch for if employee is motivating while they leave
		if (pTask == "motivate" && pStatus == "walking")
		{
			pIsClickable = false;
			if (pExclamationPoint.activeSelf)
				pExclamationPoint.SetActive(false);

			pTask = "motivateLeave";
			pTaskAssigned = true;
			yield break;
		}

		pIsClickable = false;
		pTaskAssigned = true;
		pTask = "leave";

		//wait for conversation to start before walking
		while (pCompGameState.pOpportunity.activeSelf)
			yield return null;
		if (pCurrentNode == "desk" + pDesk) //if at desk
			SetPosition("desk" + pDesk + "Up");
		// Walks first and cancels after. CancelTask's "leave" case does nothing, so the walk goes
		// on, and only the status box and card are reset.
		WalkTo("door");
		CancelTask();
		pCompGameState.RemoveMotivate(pID);
	}
	/// <summary>
	/// Reached by WalkComplete at the door. DepleteLeaveCounter then ticks pLeaveCounter down.
	/// </summary>
	public virtual void Left()
	{
		Disappear();
		pLeaveTimer.Reset();
		pLeaveTimer.Resume();
	}
	public virtual void ReturnFromLeave()
	{
		// Back in through the door. WalkComplete turns "returnFromLeave" into ApplyReturnEffect.
		pLeaveTimer.Pause();
		pTaskAssigned = true;
		pTask = "returnFromLeave";
		Reappear();
		WalkTo("desk" + pDesk + "Up");
	}

	//Boss Functions
	public virtual void Kill()
	{
		Vector3 position = transform.position;
		position.x = -10000;
		transform.position = position;
		this.gameObject.SetActive(false);
		pStatusBox.SetActive(false);
	}
	/// <summary>
	/// Only moves the root off to the side. The object stays active and its timers keep running.
	/// </summary>
	public virtual void Disappear()
	{
		Vector3 position = transform.position;
		position.x = -500;
		transform.position = position;
	}
	public virtual void Reappear()
	{
		SetPosition("door");
	}
	public virtual void PlayerBossEnter()
	{
		PlayerBossWalk();
	}
	/// <summary>
	/// The task is left unassigned, so WalkComplete seats the employee at desk pDesk, not at
	/// desk0Up.
	/// </summary>
	public virtual void PlayerBossWalk()
	{
		pIsClickable = false;
		SetPosition("door");
		pTaskAssigned = false;
		pTask = "none";
		WalkTo("desk0Up");

	}
	/// <summary>
	/// A boss walks in from the door; arrival at desk0Talk runs BossTalk.
	/// </summary>
	public virtual void StartBossEnter()
	{
		SetPosition("door");
		pTaskAssigned = true;
		pTask = "bossEnter";
		this.WalkTo("desk0Talk");
	}
	public virtual void StartBossFired()
	{
		SetPosition("door");
		pTaskAssigned = true;
		pTask = "bossFired";
		// Level 5 uses desk0Talk; other levels walk to the node named "bossEnter". Both routes end
		// in BossTalk.
		if (pCompGameState.pLevel == 5)
			WalkTo("desk0Talk");
		else
			WalkTo("bossEnter");

	}
	public virtual void BossTalk()
	{
		// The conversation key includes the level: level 3 gives "bossIntro3" or "officeEnd3".
		// BossLeave runs afterwards.
		if (pTask == "bossEnter")
			pCompGameState.ShowConversation("bossIntro" + pCompGameState.pLevel.ToString(), "BossLeave", this.gameObject);
		else if (pTask == "bossFired")
			pCompGameState.ShowConversation("officeEnd" + pCompGameState.pLevel.ToString(), "BossLeave", this.gameObject);
	}
	public virtual void BossGone()
	{
		Kill();
	}
	public virtual void BossLeave()
	{
		StartCoroutine(BossLeaveWait());
	}
	public virtual IEnumerator BossLeaveWait()
	{
		// Waits for the dialogue to close. WalkComplete then turns "bossLeave" at the door into
		// BossGone.
		while (pCompGameState.pDialogue.activeSelf)
			yield return null;
		pTask = "bossLeave";
		WalkTo("door");
	}

	//Introduce Functions
	public virtual void StartIntroduce()
	{
		SetPosition("door");
		pTaskAssigned = true;
		pTask = "introduce";
		this.WalkTo("desk0Talk");
		// New hires cannot be selected until IntroduceComplete.
		pIsClickable = false;

	}
	public virtual IEnumerator Introduce()
	{
		// Same pacing as in FireTalk: WalkComplete still sees "introduce" and calls this again
		// until the goal panel closes.
		if (Promotion())
		{
			WalkTo("desk" + pDesk + "Up");
			yield break;
		}

		while (TutorialWait())
			yield return null;

		//set message
		string dialogueText = JFunc.GetData("dialogue", "introduce" + pType.ToString(), "dialogue");
		string result = JFunc.GetData("dialogue", "introduce" + pType.ToString(), "result");

		((EmployeeCard)pCompGameState.pEmployeeCard.GetComponent(typeof(EmployeeCard))).Close();



		//set dialogue box
		DialogueBox dialogueBox = (DialogueBox)pDialogueBox.GetComponent(typeof(DialogueBox));


		// The dialogue box receives IntroduceSit as its target function.
		Hashtable options = new Hashtable {
			{ "dialogue", dialogueText }, { "result", result }, { "face", pType }, { "name", pName },
			{ "targetObject", this.gameObject }, { "targetFunction", "IntroduceSit" }
		};
		dialogueBox.AddDialogue(options);
		((DialogueBox)pDialogueBox.GetComponent(typeof(DialogueBox))).Open();
	}


	public virtual void IntroduceSit()
	{
		// WalkComplete turns the arrival with "introduceSit" into IntroduceComplete.
		pTask = "introduceSit";
		WalkTo("desk" + pDesk + "Up");
	}
	public virtual IEnumerator IntroduceComplete()
	{
		// Clears the task and then calls WalkComplete directly, so its unassigned branch seats the
		// employee.
		pTask = "none";
		pTaskAssigned = false;
		pIsClickable = true;
		WalkComplete();

		// Only types 9 and 4 show the notice, and they report "introductionComplete" to the
		// tutorial after it closes.
		if (pType == 9 || pType == 4)
		{
			MessageBox messageBox = (MessageBox)pCompGameState.pMessageBox.GetComponent(typeof(MessageBox));
			string message = JFunc.GetString("introduceComplete");
			message = message.Replace("(EMPLOYEE)", pName);
			messageBox.AddMessage(new Hashtable {
				{ "title", JFunc.GetString("notice") }, { "message", message }, { "button1Text", JFunc.GetString("close") }, { "button1Target", this.gameObject }, { "button1Function", "none" } });
			messageBox.Open();

			// Reapplies the idle timer settings before and after the wait.
			SetAnimationTimer();
			while (messageBox.pActive)
				yield return null;

			YTBVars.pTutorial.Click("introductionComplete");
			SetAnimationTimer();
		}
	}

	//Get Info Functions
	public virtual void GetEmployeeName()
	{
		StartCoroutine(pCompGameState.GetEmployeeName(pID));
	}

	//Activity Functions
	public virtual void CancelTask()
	{
		// Drops any unclaimed research opportunity.
		pOpportunityEarned = "none";
		if (pExclamationPoint.activeSelf)
			pExclamationPoint.SetActive(false);
		// The first switch decides what the body does. The second switch, below, releases what the
		// task holds in GameState.
		switch (pTask)
		{
			case "motivate":
				// A walking motivator has its HOTween walk reversed. The rewind calls
				// WalkComplete, which sees the task unassigned and seats the employee.
				if (pStatus == "walking") //if walking
				{
					pTaskComplete = false;
					pTaskAssigned = false;
					pTask = "";
					HOTween.Reverse(transform);

				}
				else if (pStatus == "working") //if motivating
				{
					// A motivator at the colleague's desk walks home; the task is unassigned, so
					// WalkComplete seats it on arrival.
					pTaskComplete = false;
					pTaskAssigned = false;
					WalkTo("desk" + pDesk + "Up");
				}
				else if (pTaskComplete) //finished task
				{
					Idle(false);
				}
				RemoveMotivated();
				break;
			case "motivateFire":
				if (pStatus != "walking")
					WalkTo("desk0Talk");
				break;
			case "vacationTalk":
				WalkTo("desk0Talk");
				break;

			// A leaving employee keeps walking to the door.
			case "leave":
				break;
			default:
				Idle(false);
				break;
		}

		//reset any status boxes
		pCompStatusBox.CancelTask();

		((EmployeeCard)pCompGameState.pEmployeeCard.GetComponent(typeof(EmployeeCard))).UpdateCard();
		// Idle leaves pTask unchanged, so "sell" and "advertise" still reach this switch after the
		// default case.
		switch (pTask)
		{
			case "sell":
				pCompGameState.StopSelling(Convert.ToString(pTaskVar));
				break;
			case "advertise":
				pCompGameState.StopAdvertising(pProductIncrease);
				break;
		}
	}

	/// <summary>
	/// Cancels only when the employee is working on that product; a walking employee keeps the
	/// task.
	/// </summary>
	public virtual void CancelProductTask(string productID)
	{
		if (pTask == "sell" && RuntimeServices.EqualityOperator(pTaskVar, productID) && pStatus == "working")
			CancelTask();
		if (pTask == "advertise" && pProductIncrease == productID && pStatus == "working")
			CancelTask();
	}

	//Do Action Functions
	public virtual void ActionComplete()
	{
		// Rolls the rewards now, so GiveReport can show them before DoActionEffects applies them.
		switch (pTask)
		{
			case "study":
				GetStatIncrease();
				break;
			case "advertise":
				GetPopularityIncrease();
				pCompGameState.StopAdvertising(pProductIncrease);
				break;
			case "sell":
				GetSellCashEarned();
				pCompGameState.StopSelling(Convert.ToString(pTaskVar));
				break;
			case "motivate":
				GetMoraleBoost();
				// The motivator walks home. With the task unassigned and complete, WalkComplete
				// seats it with Idle(true).
				WalkTo("desk" + pDesk + "Up");
				break;
		}

		//if not motivating
		if (pTask != "motivate")
		{
			Idle(true);
			pTaskComplete = true;
		}
		else //is motivating
		{
			pTaskComplete = true;
			pTaskAssigned = false;
		}


		((EmployeeCard)pCompGameState.pEmployeeCard.GetComponent(typeof(EmployeeCard))).UpdateCard();

		// Swaps the mood icon for the exclamation mark until GiveReport hides the mark again.
		pIcon.SetActive(false);
		pExclamationPoint.SetActive(true);
		((Exclamation)pExclamationPoint.GetComponent(typeof(Exclamation))).Show();
		((Exclamation)pExclamationPoint.GetComponent(typeof(Exclamation))).Point(pIcon.transform.localPosition);

	}
	public virtual void Idle(bool complete)
	{
		pTaskComplete = complete;
		pTaskAssigned = false;
		pStatus = "idle";
		// Dropping the "Walker" tag takes the employee out of other walkers' OnTriggerStay depth
		// checks.
		gameObject.tag = "Untagged";

		PlayIdle();
		SetOffset("sit");

	}
	/// <summary>
	/// Callback of the animation timer; it replays the sit pose and schedules the next call.
	/// </summary>
	public virtual void PlayIdle()
	{
		//return if on leave
		if (pLeaveCounter > 0)
			return;

		// The first idle after a return from leave clears the leftover task.
		if (pTask == "returnFromLeave")
			pTask = "none";

		if (pStatus == "idle")
		{
			Vector3 position = pEmployee.transform.localPosition;
			position.x = pSitOffset.x;
			position.y = pSitOffset.y;
			pEmployee.transform.localPosition = position;
			PlayAnimation("sit");

			StartCoroutine(Sit());
			pAnimationTimer.Reset();
			// SetAnimationTimer, called after this, sets the total again to a fresh 4 to 7
			// seconds.
			pAnimationTimer.pTotalTime = 6 + UnityEngine.Random.value * 6;
			pAnimationTimer.pCallbackFunction = "PlayIdle";
			SetAnimationTimer();
		}
	}
	public virtual void PlayAnimation(string animation)
	{
		// Resetting the counter restarts the phone event sequence in AnimationTrigger with each
		// new clip.
		pAnimationLoopCounter = 0;
		pCompAnimatedSprite.Stop();
		pCompAnimatedSprite.Play(animation);
		pCurrentAnimation = animation;
	}
	public virtual void PlayPhoneAnimation()
	{
		PlayAnimation("phonePickup");
	}
	public virtual void ResumeAnimation()
	{
		pCompAnimatedSprite.Resume();
	}

	//Employee Report Functions
	public virtual void GiveReport()
	{
		string dialogueText = null;
		string result = null;
		// Dialogue text is keyed by task and type, but study results always come from the "study0"
		// row.
		if (pTask == "study")
		{
			dialogueText = JFunc.GetData("dialogue", "study" + pType.ToString(), "dialogue");
			result = JFunc.GetData("dialogue", "study0", "result");
			int beginning = 0;
			switch (pTaskVar as string)
			{
				case "research":
					dialogueText = dialogueText.Replace("(TYPE)", JFunc.GetString("research"));
					result = result.Replace("(TYPE)", JFunc.GetString("research"));
					result = result.Replace("(START)", pResearch.ToString());
					// Shows the same cap as StudyEffects: research 98 with +2 ends at 99.
					beginning = pResearch + pStatIncrease;
					if (beginning > 99)
						beginning = 99;
					result = result.Replace("(END)", beginning.ToString());

					break;
				case "motivate":
					dialogueText = dialogueText.Replace("(TYPE)", JFunc.GetString("motivate"));
					result = result.Replace("(TYPE)", JFunc.GetString("motivate"));
					result = result.Replace("(START)", pMotivate.ToString());
					beginning = pMotivate + pStatIncrease;
					if (beginning > 99)
						beginning = 99;
					result = result.Replace("(END)", beginning.ToString());

					break;
				case "sell":
					dialogueText = dialogueText.Replace("(TYPE)", JFunc.GetString("sell"));
					result = result.Replace("(TYPE)", JFunc.GetString("sell"));
					result = result.Replace("(START)", pSell.ToString());
					beginning = pSell + pStatIncrease;
					if (beginning > 99)
						beginning = 99;
					result = result.Replace("(END)", beginning.ToString());
					break;
				case "advertise":
					dialogueText = dialogueText.Replace("(TYPE)", JFunc.GetString("advertise"));
					result = result.Replace("(TYPE)", JFunc.GetString("advertise"));
					result = result.Replace("(START)", pAdvertise.ToString());
					beginning = pAdvertise + pStatIncrease;
					if (beginning > 99)
						beginning = 99;
					result = result.Replace("(END)", beginning.ToString());
					break;
			}
			// A study of 2 points shows "+2".
			result = result.Replace("(VALUE)", "+" + pStatIncrease.ToString());

		}
		else if (pTask == "advertise")
		{
			dialogueText = JFunc.GetData("dialogue", "advertise" + pType.ToString(), "dialogue");
			dialogueText = dialogueText.Replace("(PRODUCT)", JFunc.GetData("products", pProductIncrease, "name"));
			result = JFunc.GetData("dialogue", "advertise" + pType.ToString(), "result");
			result = result.Replace("(VALUE)", pMotivateIncrease.ToString());
			// The fraction is shown as a whole percent: 0.234 becomes "23".
			result = result.Replace("(INCREASE)", UnityBuiltins.parseInt(pPopularityIncrease * 100).ToString());
			result = result.Replace("(PRODUCT)", JFunc.GetData("products", pProductIncrease, "name"));
		}
		else if (pTask == "research")
		{
			pOpportunityEarned = "none";
			// Rolls the opportunity here and stores it for ResearchEffects.
			pOpportunityEarned = pCompGameState.GetOpportunity(Convert.ToString(pTaskVar), pResearch, true);

			dialogueText = JFunc.GetData("dialogue", "research" + pType.ToString(), "dialogue");
			result = JFunc.GetData("dialogue", "research" + pType.ToString(), "result");
		}
		else if (pTask == "sell")
		{
			dialogueText = JFunc.GetData("dialogue", "sell" + pType.ToString(), "dialogue");
			dialogueText = dialogueText.Replace("(PRODUCT)", JFunc.GetData("products", Convert.ToString(pTaskVar), "name"));
			result = JFunc.GetData("dialogue", "sell" + pType.ToString(), "result");
			// Thousands separators, so 12500 shows as "12,500".
			result = result.Replace("(VALUE)", pSellCashEarned.ToString("#,#"));
		}
		else if (pTask == "motivate")
		{
			dialogueText = JFunc.GetData("dialogue", "motivate" + pType.ToString(), "dialogue");
			dialogueText = dialogueText.Replace("(VALUE)", pMotivateIncrease.ToString());
			dialogueText = dialogueText.Replace("(NAME)", ((Employee)pMotivateEmployee.GetComponent(typeof(Employee))).pName);
			result = JFunc.GetData("dialogue", "motivate" + pType.ToString(), "result");
			result = result.Replace("(VALUE)", pMotivateIncrease.ToString());
			result = result.Replace("(NAME)", ((Employee)pMotivateEmployee.GetComponent(typeof(Employee))).pName);
		}


		//set dialogue box
		DialogueBox dialogueBox = (DialogueBox)pDialogueBox.GetComponent(typeof(DialogueBox));

		// The dialogue box receives DoActionEffects as its target function.
		Hashtable options = new Hashtable {
			{ "dialogue", dialogueText }, { "result", result }, { "face", pType }, { "name", pName },
			{ "targetObject", this.gameObject }, { "targetFunction", "DoActionEffects" } };
		dialogueBox.AddDialogue(options);
		((DialogueBox)pDialogueBox.GetComponent(typeof(DialogueBox))).Open();


		// Idle keeps pTask, so DoActionEffects can still dispatch on the finished task.
		if (pTask != "motivate")
			Idle(false);
		else
		{
			pTaskComplete = false;
			pTaskAssigned = false;
		}

		//update emotion
		((Exclamation)pExclamationPoint.GetComponent(typeof(Exclamation))).Hide();
		pIcon.SetActive(true);
	}


	//Action Effect Functions
	public virtual void DoActionEffects()
	{
		//check assignment
		if (pTask == "research")
		{
			ResearchEffects();
		}
		else if (pTask == "sell")
		{
			SellEffects();
		}
		else if (pTask == "advertise")
		{
			AdvertiseEffects();
		}
		else if (pTask == "study")
		{
			StudyEffects();
			YTBVars.pNoticeStudy = 1;
		}
		else if (pTask == "motivate")
		{
			MotivateEffect();
			YTBVars.pNoticeAngry = 1;
		}
	}


	public virtual void ResearchEffects()
	{
		// Opens the opportunity only once, then resets the sentinel.
		if (pOpportunityEarned != "none")
			((Opportunity)pOpportunityBox.GetComponent(typeof(Opportunity))).Open(pOpportunityEarned, false);
		pOpportunityEarned = "none";

	}
	public virtual void SellEffects()
	{
		//add cash
		pCompGameState.CompleteSell(pSellCashEarned);

		//reduce product popularity
		pCompGameState.AdjustProductPopularity(Convert.ToString(pTaskVar), -0.1f);

	}
	public virtual void AdvertiseEffects()
	{
		pCompGameState.CompleteAdvertise(Convert.ToString(pTaskVar), pProductIncrease, pPopularityIncrease);

	}
	public virtual void StudyEffects()
	{
		int stat = 0;

		// Unknown stat names change nothing, but the salary effects and the stat animation below
		// still run.
		switch (pTaskVar as string)
		{
			case "research":
				pResearch += pStatIncrease;
				if (pResearch > 99)
					pResearch = 99;
				// Salary rises by the full increase even when the stat is capped: sell 98 with +2
				// becomes 99, and the salary still rises by 300.
				pSalary += pSalaryPerPoint * pStatIncrease;
				stat = pResearch;
				break;
			case "sell":
				pSell += pStatIncrease;
				if (pSell > 99)
					pSell = 99;
				pSalary += pSalaryPerPoint * pStatIncrease;
				stat = pSell;
				break;
			case "advertise":
				pAdvertise += pStatIncrease;
				if (pAdvertise > 99)
					pAdvertise = 99;
				pSalary += pSalaryPerPoint * pStatIncrease;
				stat = pAdvertise;
				break;
			case "motivate":
				pMotivate += pStatIncrease;
				if (pMotivate > 99)
					pMotivate = 99;
				pSalary += pSalaryPerPoint * pStatIncrease;
				stat = pMotivate;
				break;

		}

		//animate salary Bar
		iTween.PunchScale(pCompGameState.pHUDSalaries, new Vector3(20, 20, 0), 1f);

		//change employee State
		JFunc.ActivateAll(pParticleLevelUp);
		StatEffect(JFunc.GetString(Convert.ToString(pTaskVar)), pStatIncrease);

		//update salary amount
		pCompGameState.UpdateSalaries();
	}

	public virtual void StatEffect(string type, int amount)
	{
		GameObject tempObject = null;

		Sounds.MoraleBoost();
		// Plays the template particle in place and keeps an inactive clone as the next template,
		// so every level-up has its own running effect.
		tempObject = (GameObject)UnityEngine.Object.Instantiate(pParticleLevelUp, pParticleLevelUp.transform.localPosition, Quaternion.identity);
		tempObject.transform.parent = this.gameObject.transform;
		tempObject.SetActive(false);
		tempObject.transform.localPosition = pParticleLevelUp.transform.localPosition;
		pParticleLevelUp.SetActive(true);
		pParticleLevelUp = tempObject;


		//change stat box
		StartCoroutine(pCompStatusBox.AnimateStat(type, 0, amount));
	}

	/// <summary>
	/// Gives the target the energy rolled in GetMoraleBoost, then unfreezes it.
	/// </summary>
	public virtual void MotivateEffect()
	{
		Employee employeeComp = (Employee)pMotivateEmployee.GetComponent(typeof(Employee));

		employeeComp.AdjustEnergy(pMotivateIncrease);
		RemoveMotivated();
	}
	public virtual int IsMotivating()
	{
		// Returns the target's pID, or -1 when not motivating.
		if (pTask == "motivate")
			return ((Employee)pMotivateEmployee.GetComponent(typeof(Employee))).pID;
		else
			return -1;
	}
	public virtual void RemoveMotivated()
	{
		Employee employeeComp = (Employee)pMotivateEmployee.GetComponent(typeof(Employee));

		//remove one motivated employee as counter is done
		for (int x = 0; x < pCompGameState.pMotivatedEmployees.length; x++)
		{
			// Removes every copy of the ID. The x-- stops the next element from being skipped:
			// [3,5,5] with target 5 becomes [3].
			if (RuntimeServices.EqualityOperator(pCompGameState.pMotivatedEmployees[x], employeeComp.pID))
			{
				pCompGameState.pMotivatedEmployees.RemoveAt(x);

				x--;
			}
		}

		employeeComp.pMotivateFreeze = false; //reactivate motivate lockdown
	}
	//Salary Functions
	public virtual void SetSalary()
	{
		// Sets the salary from scratch: stats 10, 20, 5 and 15 at 150 each give 7500.
		pSalary = (pResearch + pSell + pAdvertise + pMotivate) * pSalaryPerPoint;
	}

	//Click Function
	public virtual void JOnClick()
	{
		// ID 0 can never be selected.
		if (pID == 0)
			return;
		if (!pIsClickable)
			return;
		pCompGameState.SelectEmployee(pID);
	}
	public virtual void AnimationComplete()
	{
		// Chains phonePickup into phoneTalk. Other clips end without follow-up.
		switch (pCurrentAnimation)
		{
			case "phonePickup":
				PlayAnimation("phoneTalk");
				break;
			default:
				break;
		}
	}
	public virtual void AnimationTrigger(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum)
	{
		// Counts phoneHandDown events: count 0 goes on to 1, count 1 pauses for 1 second, counts 2
		// and 3 go on, and count 4 plays phoneHangUp and restarts the pickup 1.5 seconds later.
		switch (frame.eventInfo)
		{
			case "phoneHandDown":

				if (pAnimationLoopCounter == 1)
				{
					pCompAnimatedSprite.Pause();
					pAnimationLoopCounter = pAnimationLoopCounter + 1;
					pAnimationTimer.pTotalTime = 1;
					pAnimationTimer.Reset();
					pAnimationTimer.Resume();
					pAnimationTimer.pCallbackFunction = "ResumeAnimation";
					pAnimationTimer.pCallbackObject = gameObject;
				}
				else if (pAnimationLoopCounter == 4)
				{
					PlayAnimation("phoneHangUp");
					// PlayAnimation has just reset the counter, so it reads 1 here until
					// PlayPhoneAnimation zeroes it again.
					pAnimationLoopCounter = pAnimationLoopCounter + 1;
					pAnimationTimer.pTotalTime = 1.5f;
					pAnimationTimer.Reset();
					pAnimationTimer.Resume();
					pAnimationTimer.pCallbackFunction = "PlayPhoneAnimation";
					pAnimationTimer.pCallbackObject = gameObject;
				}
				else
				{
					pAnimationLoopCounter = pAnimationLoopCounter + 1;
				}
				break;
			default:

				break;
		}
	}
	public virtual void MoveStatusBox()
	{
		// Keeps the status box at a fixed offset from the icon each frame, at local z 2.
		pStatusBox.transform.position = pIcon.transform.position + new Vector3(-2, -16, 2);
		Vector3 position = pStatusBox.transform.localPosition;
		position.z = 2;
		pStatusBox.transform.localPosition = position;
	}

	//Timer Function
	public virtual void SetAnimationTimer()
	{
		// One-shot timer that calls PlayIdle after 4 to 7 seconds.
		pAnimationTimer.pTotalTime = 4 + UnityEngine.Random.value * 3;
		pAnimationTimer.pActiveWindow = 1;
		pAnimationTimer.pCallbackFunction = "PlayIdle";
		pAnimationTimer.pCallbackObject = this.gameObject;
		pAnimationTimer.pLoop = false;
	}
	public virtual void SetEnergyTimer()
	{
		// Looping one-second timer. DepleteEnergy drains 0.3 per tick while working, so 100 morale
		// lasts about 334 working seconds.
		pEnergyTimer.pTotalTime = 1;
		pEnergyTimer.pActiveWindow = 1;
		pEnergyTimer.pCallbackFunction = "DepleteEnergy";
		pEnergyTimer.pCallbackObject = this.gameObject;
		pEnergyTimer.pLoop = true;
	}
	public virtual void SetEffect(string effectType, string effectVar, int effectDuration)
	{
		// Applies an effect with no leave.
		StartCoroutine(SetEffect(effectType, effectVar, effectDuration, 0));
	}
	public virtual IEnumerator SetEffect(string effectType, string effectVar, int effectDuration, int leaveTime) //when effectDuration == -1, that means effect is immediate
	{
		// "none" or "" pauses the countdown but leaves pEffect as it was.
		if (effectType == "none" || effectType == "")
		{
			//cancel effect
			pEffectTimer.Pause();
			yield break;
		}
		pEffect = effectType;
		pEffectVar = effectVar;
		// A positive duration starts a timed effect counted down in seconds, with particles shown
		// behind the sprite at z 2.
		if (effectDuration > 0)
		{
			pEffectCounter = effectDuration;
			pEffectTimer.Reset();
			pEffectTimer.Resume();
			JFunc.ActivateAll(pParticleEffect);
			pParticleEffect.transform.localPosition = pEmployee.transform.localPosition;
			Vector3 tempVector = pParticleEffect.transform.localPosition;
			tempVector.z = 2;
			pParticleEffect.transform.localPosition = tempVector;

			((ParticleSystem)pParticleEffect.GetComponent(typeof(ParticleSystem))).Clear();
			((ParticleSystem)pParticleEffect.GetComponent(typeof(ParticleSystem))).Play();
			Sounds.Motivate();
		}

		// With leave time, the employee walks out. ApplyReturnEffect later applies pEffect as an
		// immediate effect.
		if (leaveTime > 0)
		{
			pLeaveCounter = leaveTime;
			this.StartCoroutine(Leave());
		}
		else if (leaveTime == 0 && effectDuration == -1)
		{

			//not time based effect
			string statString = null;
			if (effectType == "sellIncrease")
			{
				pSell += UnityBuiltins.parseInt(effectVar);
				statString = JFunc.GetString("sell");
			}
			else if (effectType == "advertiseIncrease")
			{
				pAdvertise += UnityBuiltins.parseInt(effectVar);
				statString = JFunc.GetString("advertise");
			}
			else if (effectType == "motivationIncrease")
			{
				pMotivate += UnityBuiltins.parseInt(effectVar);
				statString = JFunc.GetString("motivate");
			}
			else if (effectType == "researchIncrease")
			{
				pResearch += UnityBuiltins.parseInt(effectVar);
				statString = JFunc.GetString("research");
			}
			else if (effectType == "allIncrease")
			{
				pSell += UnityBuiltins.parseInt(effectVar);
				pAdvertise += UnityBuiltins.parseInt(effectVar);
				pMotivate += UnityBuiltins.parseInt(effectVar);
				pResearch += UnityBuiltins.parseInt(effectVar);
				statString = JFunc.GetString("all");
			}

			//bound stats at 99
			if (pSell > 99)
				pSell = 99;
			if (pAdvertise > 99)
				pAdvertise = 99;
			if (pMotivate > 99)
				pMotivate = 99;
			if (pResearch > 99)
				pResearch = 99;

			pCompGameState.pMessageBox.SetActive(true);
			MessageBox messageBox = (MessageBox)pCompGameState.pMessageBox.GetComponent(typeof(MessageBox));
			string message = JFunc.GetString("seminarReturn");
			message = message.Replace("(NAME)", pName);
			message = message.Replace("(TYPE)", statString);
			message = message.Replace("(AMOUNT)", effectVar);
			// Only "m" gets "his"; any other gender value gets "her".
			if (pGender == "m")
				message = message.Replace("(GENDER)", JFunc.GetString("his"));
			else
				message = message.Replace("(GENDER)", JFunc.GetString("her"));

			pCompGameState.pMessageBox.SetActive(true);
			messageBox.AddMessage(new Hashtable {
				{ "title", JFunc.GetString("notice") }, { "message", message }, { "button1Text", JFunc.GetString("close") }, { "button1Target", this.gameObject }, { "button1Function", "none" } });
			messageBox.Open();
			// Waits for the player to close the notice before the stat animation plays.
			while (pCompGameState.pMessageBox.activeSelf)
				yield return null;

			StatEffect(statString, UnityBuiltins.parseInt(effectVar));
		}
	}
	public virtual void SetEffectTimer()
	{
		// Looping one-second ticks to DepleteEffectCounter, paused until SetEffect starts an
		// effect.
		pEffectTimer.Setup(1, 1, "DepleteEffectCounter", this.gameObject);
		pEffectTimer.pLoop = true;
		pEffectTimer.Pause();
	}
	public virtual void SetLeaveTimer()
	{
		pLeaveTimer.Setup(1, 1, "DepleteLeaveCounter", this.gameObject);
		pLeaveTimer.pLoop = true;
		pLeaveTimer.Pause();
	}
	public virtual void DepleteEnergy()
	{
		//depleting energy
		if (pStatus == "working")
			AdjustEnergy(-0.3f);
	}
	public virtual void DepleteEffectCounter()
	{
		// Cut scenes do not use up effect time.
		if (pCompGameState.pStatus == "cutScene")
			return;

		pEffectCounter--;
		// An effect of 20 runs out on the 20th tick outside cut scenes.
		if (pEffectCounter <= 0)
			RemoveEffect();
	}
	public virtual void DepleteLeaveCounter()
	{
		if (pCompGameState.pStatus == "cutScene")
			return;

		pLeaveCounter--;
		// A leave of 3 counts 2, 1, 0 and returns on the third tick, as effects do.
		if (pLeaveCounter <= 0)
			ReturnFromLeave();
	}
	public virtual bool TutorialWait()
	{
		// The morale and sell tutorials hold back employee dialogues while they are active.
		if (YTBVars.pTutorial.pActive && (YTBVars.pTutorial.pID == "tutMorale" || YTBVars.pTutorial.pID == "tutSell"))
			return true;
		else
			return false;
	}
	public virtual void RemoveEffect()
	{
		StartCoroutine(RemoveEffect(true));
	}
	public virtual IEnumerator RemoveEffect(bool showMessage)
	{
		MessageBox messageBox = (MessageBox)pCompGameState.pMessageBox.GetComponent(typeof(MessageBox));
		// Stops the countdown before any message, so the effect cannot end twice.
		pEffectTimer.Pause();
		if (showMessage)
		{
			string message = null;
			if (pEffect == "moraleLeave")
				message = JFunc.GetString("employeeReturn");
			else
				message = JFunc.GetString("effectDepleted");
			message = message.Replace("(EMPLOYEE)", pName);
			messageBox.AddMessage(new Hashtable {
				{ "title", JFunc.GetString("notice") }, { "message", message }, { "button1Text", JFunc.GetString("close") }, { "button1Target", this.gameObject }, { "button1Function", "none" } });
			messageBox.Open();
		}
		// Waits whenever the message box is active, including boxes opened elsewhere when no
		// message was added here.
		while (messageBox.pActive)
			yield return null;

		// The end of a morale leave brings the employee back through VacationReturn.
		if (pEffect == "moraleLeave")
			VacationReturn();

		pParticleEffect.SetActive(false);
		pEffect = "none";
	}
	/// <summary>
	/// Reached from WalkComplete after a return from leave.
	/// </summary>
	public virtual void ApplyReturnEffect()
	{
		Idle(false);
		pIsClickable = true;
		if (pEffect != "moraleLeave")
		{
			// StartCoroutine runs SetEffect up to its first yield, which copies the effect values,
			// so clearing pEffect on the next line does not change the raise.
			StartCoroutine(SetEffect(pEffect, pEffectVar, -1, 0));
			pEffect = "none";
		}
		else
		{
			pCompGameState.pMessageBox.SetActive(true);
			MessageBox messageBox = (MessageBox)pCompGameState.pMessageBox.GetComponent(typeof(MessageBox));
			string message = JFunc.GetString("moraleReturn");
			message = message.Replace("(NAME)", pName);
			pCompGameState.pMessageBox.SetActive(true);
			messageBox.AddMessage(new Hashtable {
				{ "title", JFunc.GetString("notice") }, { "message", message }, { "button1Text", JFunc.GetString("close") }, { "button1Target", this.gameObject }, { "button1Function", "none" } });
			messageBox.Open();
			pEffect = "none";
		}
	}

	public virtual void AdjustEnergy(float energyValue)
	{
		float preEnergy = pEnergy;
		// The smiley appears only for a boost given while morale is above 0.
		if (pEnergy > 0 && energyValue > 0)
			this.StartCoroutine(ShowMoraleBoostEffect());
		pEnergy += energyValue;
		if (GameState.pActiveEmployeeID == pID)
			((EmployeeCard)pCompGameState.pEmployeeCard.GetComponent(typeof(EmployeeCard))).UpdateEnergy(pEnergy * 0.01f);

		//adjust face
		tk2dSprite sprite = (tk2dSprite)pIcon.GetComponent(typeof(tk2dSprite));
		if (pEnergy < 0)
			pEnergy = 0;
		if (pEnergy > 100)
			pEnergy = 100;
		// Faces: above 66 uses icon 0, above 33 uses icon 1, and anything lower uses icon 3.
		if (pEnergy > 66)
			sprite.spriteId = sprite.GetSpriteIdByName("Face Icon 0");
		else if (pEnergy > 33)
			sprite.spriteId = sprite.GetSpriteIdByName("Face Icon 1");
		else
			sprite.spriteId = sprite.GetSpriteIdByName("Face Icon 3");

		// Depleted morale sends the employee away and refills it to 30. Since pEnergy is then 0,
		// the refill shows no smiley.
		if (pEnergy <= 0)
		{
			MoraleDepleted();
			AdjustEnergy(30);
		}
	}
	public virtual IEnumerator ShowMoraleBoostEffect()
	{
		// Holds the smiley until the opportunity panel closes.
		while (pCompGameState.pOpportunity.activeSelf)
			yield return null;
		pParticleSmiley.transform.localPosition = pIcon.transform.localPosition + new Vector3(0, 2, -1);
		pParticleSmiley.SetActive(true);
		((ParticleSystem)pParticleSmiley.GetComponent(typeof(ParticleSystem))).Clear();
		((ParticleSystem)pParticleSmiley.GetComponent(typeof(ParticleSystem))).Play();
		Sounds.MoraleBoost();
	}
	public virtual void Update()
	{
		// While paused, the status box stops following the employee.
		if (pCompJObject.pPaused)
		{
			return;
		}

		MoveStatusBox();
	}
	public virtual string GetTaskStringShort()
	{
		string task = null;
		// A walking employee counts as idle unless it is heading off to motivate.
		if (pStatus == "idle")
			task = JFunc.GetString("idle");
		else if (pStatus == "walking" && !GoingToMotivate())
			task = JFunc.GetString("idle");
		else
		{
			switch (pTask)
			{
				case "study":
					task = JFunc.GetString("working");
					break;
				case "advertise":
					task = JFunc.GetString("working");
					break;
				case "research":
					task = JFunc.GetString("working");
					break;
				case "motivate":
					task = JFunc.GetString("working");
					break;
				case "sell":
					task = JFunc.GetString("working");
					break;
				case "none":
					task = JFunc.GetString("idle");
					break;
				default:
					task = "";
					break;
			}
		}

		return task;
	}
	public virtual string GetTaskStringLong()
	{
		string task = null;
		// Idle and ordinary walking give an empty description.
		if (pStatus == "idle")
			task = "";
		else if (pStatus == "walking" && !GoingToMotivate())
			task = "";
		else
		{
			task = "";
			switch (pTask)
			{
				case "study":
					task = JFunc.GetString("study") + ": " + JFunc.GetString(Convert.ToString(pTaskVar));
					break;
				case "advertise":
					task = JFunc.GetString("advertise") + ": " + JFunc.GetData("products", pProductIncrease, "name");
					break;
				case "research":
					task = JFunc.GetString("research") + ": " + JFunc.GetString(Convert.ToString(pTaskVar));
					break;
				case "motivate":
					task = JFunc.GetString("motivate") + ": " + ((Employee)pMotivateEmployee.GetComponent(typeof(Employee))).pName;
					break;
				case "sell":
					task = JFunc.GetString("sell") + ": " + JFunc.GetData("products", Convert.ToString(pTaskVar), "name");
					break;
				case "idle":
					task = JFunc.GetString("idleLong") + ": " + JFunc.GetString(Convert.ToString(pTaskVar));
					break;
				default:
					task = "";
					break;
			}
		}

		return task;
	}

	//Game Math Functions
	public virtual void GetSellCashEarned()
	{
		float high = pCompGameState.GetSellHigh(Convert.ToString(pTaskVar), gameObject);
		float low = pCompGameState.GetSellLow(Convert.ToString(pTaskVar), gameObject);

		// Rolls a float between GameState's low and high prices, then turns it into whole cash.
		pSellCashEarned = UnityBuiltins.parseInt(UnityEngine.Random.Range(low, high));
	}
	public virtual void GetMoraleBoost()
	{
		// Base 20 plus up to 80 by skill: motivate 50 gives 60, and a "1.5" boost makes it 90.
		pMotivateIncrease = 20 + UnityBuiltins.parseInt(80 * (pMotivate / 100f));
		if (pEffect == "allBoost" || pEffect == "motivationBoost")
			pMotivateIncrease = UnityBuiltins.parseInt(pMotivateIncrease * UnityBuiltins.parseFloat(pEffectVar));
	}
	public virtual void GetStatIncrease()
	{
		// A study gives 2 points; an effect value of "2" makes it 4.
		pStatIncrease = 2;
		if (pEffect == "allBoost" || pEffect == "studyBoost")
			pStatIncrease = UnityBuiltins.parseInt(pStatIncrease * UnityBuiltins.parseFloat(pEffectVar));
	}
	public virtual void GetPopularityIncrease()
	{
		float tempPopInc = 0;
		// Costlier media roll higher: radio gives 0.35 to 0.5. An unknown medium gives 0.
		switch (Convert.ToString(pTaskVar))
		{
			case "newspaper":
				tempPopInc = UnityEngine.Random.Range(.15f, .2f);
				break;
			case "magazine":
				tempPopInc = UnityEngine.Random.Range(.2f, .28f);
				break;
			case "billboard":
				tempPopInc = UnityEngine.Random.Range(.28f, .35f);
				break;
			case "radio":
				tempPopInc = UnityEngine.Random.Range(.35f, .5f);
				break;
			case "internet":
				tempPopInc = UnityEngine.Random.Range(.5f, .65f);
				break;
			case "television":
				tempPopInc = UnityEngine.Random.Range(.65f, .8f);
				break;
		}


		pPopularityIncrease = tempPopInc;
		if (pEffect == "allBoost" || pEffect == "advertiseBoost")
		{
			// A radio roll of 0.4 with a "1.5" boost gives 0.6; results are capped at 0.99.
			pPopularityIncrease = pPopularityIncrease * UnityBuiltins.parseFloat(pEffectVar);
			if (pPopularityIncrease > .99f)
				pPopularityIncrease = .99f;
		}
	}


	//Path and Turn Functions
	[Boo.Lang.DuckTyped]
	public virtual object SetPosition(string nodeName)
	{
		Hashtable tempNode = (Hashtable)pCompMap.GetNode(nodeName);

		// Leaving the seat saves the seated depth, which Motivate and LateUpdate restore later.
		if (pCurrentNode == "desk" + pDesk)
			pDepthChange = transform.localPosition.z;

		//set node in object
		pCurrentNode = nodeName;

		//set object pos
		gameObject.transform.localPosition = (Vector3)tempNode["loc"];

		return tempNode["loc"];

	}
	/// <summary>
	/// Starts a walk from pCurrentNode to the named node and marks the employee as a "Walker".
	/// </summary>
	public virtual void WalkTo(string pointName)
	{

		//get path
		pWalkPath = pCompMap.FindPath(pCurrentNode, pointName) as UnityScript.Lang.Array;


		// The destination is recorded before the walk, so during the walk pCurrentNode names the
		// target.
		pCurrentNode = pointName;

		//if hotween is selected, use it
		if (pUseHotween)
		{
			Vector3[] pathPoints = pCompMap.PathToITweenPath(pWalkPath);
			Vector3 position = transform.position;
			// The HOTween path runs at z 0, and LateUpdate skips one depth write so it does not
			// override that at once.
			position.z = 0;
			transform.position = position;
			pIgnoreDepthChange = true;
			// Completing and rewinding both end in WalkComplete, so a walk reversed by CancelTask
			// also settles the employee.
			HOTween.To(transform, pSpeed,
					new TweenParms()
						.Prop("position", new PlugVector3Path(pathPoints))
						.OnUpdate(PathUpdate)
						.OnStepComplete(StepComplete)
						.SpeedBased()
						.OnComplete(WalkComplete)
						.OnRewinded(WalkComplete)
						);
		}
		else { //else just use iTween
			NextWalk();
		}

		pStatus = "walking";
		gameObject.tag = "Walker";

		// Pausing the idle timer stops PlayIdle from seating the employee in mid-walk.
		pAnimationTimer.Pause();
		SetOffset("walk");

	}
	public virtual void StepComplete()
	{
	}
	/// <summary>
	/// Each call takes one node and tweens to it in a straight line. iTween calls this again on
	/// arrival until the path is empty.
	/// </summary>
	public virtual void NextWalk()
	{
		//check for end
		if (pWalkPath.length == 0)
		{
			WalkComplete();
			return;
		}

		//pull lot out and walk
		Hashtable thisNode = (Hashtable)pWalkPath.Shift();
		iTween.MoveTo(gameObject, new Hashtable
		{
			{ "position", thisNode["loc"] },
			{ "speed", pSpeed },
			{ "easeType", "linear" },
			{ "oncompletetarget", gameObject }, { "oncomplete", "NextWalk" }
		});

		SetWalkDirection((Vector3)thisNode["loc"]);
	}


	public virtual void WalkComplete()
	{
		// Kills any HOTween still on the transform before the employee is placed.
		HOTween.Kill(transform);
		if (!pTaskAssigned)
		{

			SetPosition("desk" + pDesk);
			SetSitDirection();
			Idle(pTaskComplete);
		}
		else
		{
			// A motivator stays where its tween ended, at the colleague's Talk node.
			if (!GoingToMotivate())
				SetPosition(pCurrentNode);

			if (ReturningFromMotivate())
			{
				Idle(true);
			}
			//remove physical walking restraints
			else if (pTask == "sell" || pTask == "advertise" ||
				pTask == "study" || pTask == "research")
			{
				// Desk tasks are done seated: snap to the desk and drop the "Walker" tag.
				SetPosition("desk" + pDesk);
				gameObject.tag = "Untagged";
			}


			SetSitDirection();
			// A status other than "walking" lets Sell, Study and the other task methods start
			// their animations at once.
			pStatus = "changeme";
			if (pTask == "sell")
				Sell(Convert.ToString(pTaskVar));
			else if (pTask == "advertise")
				UnityRuntimeServices.Invoke(this, "Advertise", new object[] { pTaskVar }, typeof(MonoBehaviour));
			else if (GoingToMotivate())
				Motivate();
			else if (pTask == "research")
				Research(Convert.ToString(pTaskVar));
			else if (pTask == "study")
				Study(Convert.ToString(pTaskVar));
			else if (pTask == "introduce")
				StartCoroutine(Introduce());
			else if (pTask == "introduceSit")
				StartCoroutine(IntroduceComplete());
			else if (pTask == "fireSit")
			{
				pTask = "none";
				StartFire();
			}
			else if (pTask == "fireTalk")
			{
				if (pCurrentNode == "desk0Talk")
					StartCoroutine(FireTalk());
				else
					WalkTo("desk0Talk");
			}

			else if (pTask == "fireLeave")
				Kill();
			else if (pTask == "vacationTalk")
				StartCoroutine(VacationTalk());
			else if (pTask == "vacationLeave")
				VacationExit();
			else if (pTask == "motivateFire")
			{
				if (pCurrentNode == "desk0Talk")
					StartCoroutine(FireTalk());
				else
					WalkTo("desk0Talk");
			}

			else if (pTask == "bossEnter" || pTask == "bossFired")
				BossTalk();
			else if (pTask == "bossLeave")
				BossGone();
			else if (pTask == "motivateLeave")
			{
				pTask = "leave";
				StartCoroutine(Leave());
			}
			else if (pTask == "motivateWalking")
				StartMotivate(pMotivateEmployee);
			else if (pTask == "leave")
				Left();
			else if (pTask == "returnFromLeave")
				ApplyReturnEffect();

		}
	}
	/// <summary>
	/// Runs on each HOTween update. Moving down plays walkFront and moving up plays walkBack; the x
	/// direction then picks the 0 or 180 facing for that clip.
	/// </summary>
	public virtual void PathUpdate()
	{
		//update orientation
		int rot = 0;
		if (transform.position.y < pPreviousPoint.y && pCurrentAnimation != "walkFront")
		{
			PlayAnimation("walkFront");
		}
		else if (transform.position.y > pPreviousPoint.y && pCurrentAnimation != "walkBack")
		{
			PlayAnimation("walkBack");
		}
		if (transform.position.x > pPreviousPoint.x && pCurrentAnimation == "walkFront")
		{
			rot = 180;
		}
		else if (pCurrentAnimation == "walkFront")
		{
			rot = 0;
		}
		if (transform.position.x < pPreviousPoint.x && pCurrentAnimation == "walkBack")
		{
			rot = 180;
		}
		else if (pCurrentAnimation == "walkBack")
		{
			rot = 0;
		}
		pPreviousPoint = transform.position;
		//update rotation
		Quaternion rotation = pEmployee.transform.rotation;
		rotation.y = rot;
		pEmployee.transform.rotation = rotation;

	}
	/// <summary>
	/// The iTween version: the clip and facing are chosen once per leg, from the current position
	/// to the next node.
	/// </summary>
	public virtual void SetWalkDirection(Vector3 point)
	{

		string anim = null;
		int rot = 0;

		if (transform.position.y > point.y)
		{
			anim = "walkFront";
			if (transform.position.x > point.x)
			{
				rot = 0;
			}
			else
			{
				rot = 180;
			}
		}
		else
		{
			anim = "walkBack";
			if (transform.position.x > point.x)
			{
				rot = 180;
			}
			else
			{
				rot = 0;
			}
		}
		//update rotation
		Quaternion rotation = pEmployee.transform.rotation;
		rotation.y = rot;
		pEmployee.transform.rotation = rotation;

		//play animation
		if (anim != pCurrentAnimation)
			PlayAnimation(anim);
	}

	public virtual bool GoingToMotivate()
	{
		// Heading to a colleague: the task is motivate, assigned and not finished.
		if (pTask == "motivate" && pTaskAssigned && !pTaskComplete)
			return true;
		else
			return false;
	}
	public virtual bool ReturningFromMotivate()
	{
		if (pTask == "motivate" && !pTaskAssigned && pTaskComplete)
			return true;
		else
			return false;
	}
	public virtual void LateUpdate()
	{
		// While walking, the current depth is applied every frame, except in the one frame after a
		// HOTween start.
		if (pStatus == "walking")
		{
			if (!pIgnoreDepthChange)
			{
				Vector3 position = transform.localPosition;
				position.z = pDepthChange;
				transform.localPosition = position;
			}
			else
				pIgnoreDepthChange = false;
		}
	}

	//set depth shadowing
	public virtual void OnTriggerEnter(Collider collider)
	{
		// Entering a depth zone takes the zone's z as the walking depth.
		if (collider.gameObject.tag == "Depth Zone")
		{
			pDepthChange = collider.gameObject.transform.localPosition.z;
			pIgnoreDepthChange = false;
		}
	}
	public virtual void OnTriggerStay(Collider collider)
	{
		// When another walker is higher on screen at the same z, this one's depth is set 4 below
		// the other's. Depth is read from the Walker component when the other object has no
		// Employee.
		if (collider.gameObject.tag == "Walker")
		{
			if (collider.transform.localPosition.y > transform.localPosition.y)
			{
				if (transform.localPosition.z == collider.transform.localPosition.z)
				{
					if ((Employee)collider.GetComponent(typeof(Employee)) == null)
						pDepthChange = ((Walker)collider.GetComponent(typeof(Walker))).pDepthChange - 4;
					else
						pDepthChange = ((Employee)collider.GetComponent(typeof(Employee))).pDepthChange - 4;
				}
			}
		}
	}

	public virtual bool Promotion()
	{
		// True while the goal-reached panel is shown; FireTalk and Introduce hold off during it.
		if (pCompGameState.pGoalReached.activeSelf)
			return true;
		else
			return false;

	}
	public virtual bool EndOfMonth()
	{
		if (pCompGameState.pEndOfMonth.activeSelf)
			return true;
		else
			return false;


	}
}
