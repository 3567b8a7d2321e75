using UnityEngine;

public enum GuardState
{ Idle, Alert, Death }

/// <summary>
/// A guard at his post. Alerted by his GuardView he goes for the distraction and beats the runner
/// down within reach; a clone draws him away. The baton takes him down with the swipes of batonKill,
/// and anything that sets Death kills him once.
/// </summary>
public class Guard : MonoBehaviour
{
	public GuardState state;

	public GameObject currDistraction;

	public GameObject guardView;

	public Gesture.Swipe[] batonKill;

	public int batonKillID;

	// Units per second while going for the distraction, and the reach of his beating.
	public float runSpeed = 4;
	public float reach = 1.5f;

	private GameObject player;
	private bool dead;
	private bool distracted;
	private bool stealthed;
	private bool takedown;
	private Gesture.Swipe lastSwipe;

	void Start()
	{
		player = GameObject.FindWithTag("MainCharacter");
	}

	void Update()
	{
		if (state == GuardState.Death)
		{
			Die();
			return;
		}

		if (takedown)
		{
			Takedown();
			return;
		}

		if (player == null || PlayerController2.dead)
			return;

		float ahead = transform.position.x - player.transform.position.x;

		// Passing a guard unseen in the stealth suit is counted once.
		if (ahead < 0 && PlayerController2.activeCameo && !stealthed)
		{
			stealthed = true;
			Statistics.guardsStealthed.num++;
		}

		if (ahead >= 0 && GadgetHandler.currentGadget != null && ahead < GadgetHandler.currentGadget.distance)
		{
			if (GadgetHandler.currentGadget.name == "Baton" && GadgetHandler.BatonAvailable)
			{
				StartTakedown();
				return;
			}
			// As the traps' prompts, the pistol's and taser's start within 6 units, where the guard is on screen.
			if (ahead < 6 && (GadgetHandler.currentGadget.name == "Pistol" || GadgetHandler.currentGadget.name == "Taser"))
				StartTutorial("Guard" + GadgetHandler.currentGadget.name);
		}

		if (state == GuardState.Alert)
			Chase();
	}

	void Chase()
	{
		// An active clone draws the guard away from the runner.
		GameObject clone = GameObject.FindWithTag("CloneCharacter");
		if (clone != null && currDistraction != clone)
		{
			currDistraction = clone;
			if (!distracted)
			{
				distracted = true;
				Statistics.guardsDistracted.num++;
			}
		}
		if (currDistraction == null)
			return;

		Vector3 target = currDistraction.transform.position;
		transform.position = Vector3.MoveTowards(transform.position, new Vector3(target.x, transform.position.y, transform.position.z), runSpeed * Time.deltaTime);

		if (currDistraction == player && Mathf.Abs(target.x - transform.position.x) < reach && !PlayerController2.immune && !PlayerController2.dead)
		{
			Statistics.beatenDown.num++;
			PlayerController2.Die();
		}
	}

	void StartTutorial(string category)
	{
		TutorialSystem.activeGuard = gameObject;
		if (!TutorialSystem.CheckTutorial(category))
		{
			if (!TutorialSystem.inTutorial)
				TutorialSystem.deltaTime = Time.deltaTime;

			TutorialSystem.inTutorial = true;
			TutorialSystem.currentTutorial = category;
		}
	}

	void StartTakedown()
	{
		takedown = true;
		batonKillID = 0;
		CameraController.guardTakedown = true;
		StartTutorial("GuardBaton");
		player.GetComponentInChildren<Animator>().SetBool("takedown1", true);
	}

	// Each swipe that matches the next entry of batonKill moves the takedown on; after the last
	// the guard is beaten.
	void Takedown()
	{
		Gesture.Swipe swipe = Gesture.getSwipe();
		if (swipe != lastSwipe && swipe == batonKill[batonKillID])
		{
			batonKillID++;
			if (batonKillID >= batonKill.Length)
			{
				batonKillID = batonKill.Length - 1;
				Statistics.guardsBeaten.num++;
				GadgetHandler.BatonAvailable = false;
				EndTakedown();
				TutorialSystem.CompleteTutorial("GuardBaton");
				state = GuardState.Death;
				Die();
			}
			else
			{
				player.GetComponentInChildren<Animator>().SetBool("takedown" + Mathf.Min(batonKillID + 1, 3), true);
			}
		}
		lastSwipe = swipe;
	}

	void EndTakedown()
	{
		takedown = false;
		CameraController.guardTakedown = false;
		Animator animator = player.GetComponentInChildren<Animator>();
		animator.SetBool("takedown1", false);
		animator.SetBool("takedown2", false);
		animator.SetBool("takedown3", false);
	}

	// Dies once: counted for the missions and his cone can no longer alert him.
	void Die()
	{
		if (dead)
			return;
		dead = true;
		Statistics.guardsKilled.num++;
		if (takedown)
			EndTakedown();
		if (guardView != null)
			guardView.GetComponent<GuardView>().destroyed = true;
	}
}
