/*
 * Drives one main-menu target that reacts when shot, chosen by its tag. Play, Tutorial and Credits
 * play a one-shot "Dead" animation while Update swings their sign, then route to the tutorial,
 * level 0, level select or credits. Quit spawns a skeleton and spins the quit sign around it, with
 * speed rising every frame, then saves and exits.
 */
using System.Collections;
using UnityEngine;

public class MainMenuButtonScript : MonoBehaviour
{
    private void Start()
    {
        animator = GetComponent<Animator>();
        // The tag chooses which sign to swing and the velocity limit for the swing; Quit leaves
        // rotationMax at 0 because it uses the per-frame spin instead.
        if (tag == "Play")
        {
            mySign = GameObject.Find("PlaySign");
            rotationMax = 145f;
        }
        else if (tag == "Quit")
        {
            mySign = GameObject.Find("QuitSign");
        }
        else if (tag == "Tutorial")
        {
            mySign = GameObject.Find("TutorialSign");
            rotationMax = 180f;
        }
        else if (tag == "Credits")
        {
            mySign = GameObject.Find("CreditsSign");
            rotationMax = -180f;
        }
    }

    /// <summary>
    /// The wait is the clip length divided by its speed, so a 2 s clip at speed 2 waits 1 s;
    /// isPlayingAnimationOnce keeps the sign swinging in Update until then.
    /// </summary>
    private IEnumerator PlayAnimationAsync(string animationName)
    {
        this.isPlayingAnimationOnce = true;
        if (tag == "Credits")
        {
            this.rotationVelocity = 40f;
        }
        else
        {
            this.rotationVelocity = -20f;
        }
        animation[animationName].wrapMode = WrapMode.Once;
        animation.Play(animationName);
        yield return new WaitForSeconds(animation[animationName].length * (1f / animation[animationName].speed));
        if (tag == "Play")
        {
            // The tutorial comes first if it has never been played; otherwise a new player starts
            // level 0 directly, and anyone else goes to level select.
            if (!GameControlScript.hasPlayedTutorial)
            {
                this.StartTutorial();
            }
            else if (GameControlScript.levelReachedIndex == 0)
            {
                GameObject.Find("MainMenuUI").GetComponent<MainMenuScript>().StartLevel(0);
            }
            else
            {
                GameControlScript.isOnLevelSelect = true;
            }
        }
        else if (tag == "Tutorial")
        {
            this.StartTutorial();
        }
        else if (tag == "Credits")
        {
            GameObject.Find("MainMenuUI").GetComponent<MainMenuScript>().DisplayCredits();
        }
        this.isPlayingAnimationOnce = false;
    }

    private void PlayMecanimAnimation()
    {
        // Velocity starts at -20 and gains 2.5 per frame, so the spin lasts 69 frames before
        // velocity reaches 155 on frame 70 and the game saves and quits; the duration depends on
        // the frame rate.
        this.rotationVelocity += 2.5f;
        if (this.rotationVelocity < 154.5f)
        {
            this.mySign.transform.RotateAround(this.skeletonDie.position, -this.mySign.transform.forward, this.rotationVelocity * Time.deltaTime);
        }
        else
        {
            GameControlScript.SaveInfo();
            Application.Quit();
        }
    }

    private void PlayMecanimAnimationStart()
    {
        this.isPlayingMecanim = true;
        this.rotationVelocity = -20f;
        // The skeleton appears where the button was, and the button is then moved to the origin.
        this.skeletonDie = Instantiate(this.skeletonDiePrefab, transform.position, this.skeletonDiePrefab.rotation) as Transform;
        transform.position = Vector3.zero;
    }

    private void StartTutorial()
    {
        bool shouldDisplayTutorialNote = false;
        // The tutorial note is requested only for players who have not reached any level.
        if (GameControlScript.levelReachedIndex == 0)
        {
            shouldDisplayTutorialNote = true;
        }
        Destroy(GameObject.Find("Title"));
        GameObject.Find("MainMenuUI").GetComponent<MainMenuScript>().StartTutorial(shouldDisplayTutorialNote);
    }

    private void Update()
    {
        if (this.isPlayingAnimationOnce)
        {
            if (tag == "Play")
            {
                this.rotationVelocity += 150.625f * Time.deltaTime;
            }
            else if (tag == "Tutorial")
            {
                this.rotationVelocity += 180.75f * Time.deltaTime;
            }
            else
            {
                this.rotationVelocity -= 100f * Time.deltaTime;
            }
            // Credits starts at +40 and slows by 100 per second, swinging until velocity falls to
            // -180; the others start at -20 and speed up, swinging until they reach their limit.
            if (tag == "Credits" && this.rotationVelocity > this.rotationMax)
            {
                this.mySign.transform.RotateAround(transform.position, this.mySign.transform.forward, this.rotationVelocity * Time.deltaTime);
            }
            else if (tag != "Credits" && this.rotationVelocity < this.rotationMax)
            {
                this.mySign.transform.RotateAround(transform.position, this.mySign.transform.forward, this.rotationVelocity * Time.deltaTime);
            }
        }
        if (this.isPlayingMecanim)
        {
            this.PlayMecanimAnimation();
        }
    }

    public void OnHit(string tag)
    {
        // The tag parameter hides the component's own tag, so the caller's string decides the
        // reaction here.
        if ((tag == "Play") || (tag == "Tutorial") || (tag == "Credits"))
        {
            StartCoroutine(this.PlayAnimationAsync("Dead"));
        }
        if (tag == "Quit")
        {
            this.PlayMecanimAnimationStart();
        }
    }

    private void Awake()
    {
    }

    public Transform skeletonDiePrefab;
    private bool isPlayingAnimationOnce;
    private bool isPlayingMecanim;
    /// <summary>
    /// Limit on rotationVelocity, not on the sign's angle.
    /// </summary>
    private float rotationMax;
    protected Animator animator;
    private float rotationVelocity;
    private Transform skeletonDie;
    private GameObject mySign;
}
