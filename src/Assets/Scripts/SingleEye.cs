/*
 * Animates one eye from its parent EyeManager's cycle and reacts to a player inside its trigger.
 * Each frame it copies the manager's open and opening flags into animator parameters. The
 * `offener`/`schliesser` pair makes OpenEye and CloseEye run once per change instead of every
 * frame. A player who enters carrying a pellet makes the eye evil, and an evil open eye hurts the
 * player. Materials switch between standard, lit and evil.
 */
using UnityEngine;

public class SingleEye : MonoBehaviour
{
    private Animator anim;
    private EyeManager eMan;
    public bool isOpen;

    private bool isEvil;

    private bool playerIsInside;
    private bool schliesser = true;
    private bool offener = true;
    private bool openingEye;

    public Material standartMat;
    public Material lightedUp;
    public Material evilMat;

    public GameObject objectToChangeMat;
    public GameObject objectToChange2;
    private MeshRenderer mr;
    private MeshRenderer mr2;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        eMan = GetComponentInParent<EyeManager>();
        isOpen = eMan.eyesOpen;

        mr = objectToChangeMat.GetComponent<MeshRenderer>();
        mr2 = objectToChange2.GetComponent<MeshRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        isOpen = eMan.eyesOpen;
        openingEye = eMan.openingEyes;

        // Both flags start true, so the first frame calls whichever of OpenEye or CloseEye matches
        // the current state. Afterwards each flag is rearmed only by the opposite transition.
        if(isOpen && offener)
        {
            offener = false;
            schliesser = true;
            OpenEye();
        }
        else if(!isOpen && schliesser)
        {
            schliesser = false;
            offener = true;
            CloseEye();
        }

        if (openingEye)
        {
            anim.SetBool("opening", true);
        }
        else
        {
            anim.SetBool("opening", false);
        } 

        if (isEvil)
        {
            anim.SetBool("isEvil", true);
            if(isOpen)
            { 
            // This runs every frame while evil and open, which matches Health's per-call drain.
            eMan.HurtPlayer();
            }
        }
        else if (!isEvil)
        {
            anim.SetBool("isEvil", false);
        }

    }

    public void OpenEye()
    {
        anim.SetBool("isOpen", true);
        // The lit material shows only if a player is already inside when the eye opens.
        LightenMaterial();
    }

    public void CloseEye()
    {
        anim.SetBool("isOpen", false);
        ChangeMaterial(standartMat);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            playerIsInside = true;
            if (other.GetComponent<PlayerManager>().isHoldingPellet)
            {
                // Evil is decided only on entry, so picking up a pellet while already inside
                // leaves it false until the player re-enters.
                isEvil = true;
            }
            LightenMaterial();
        }        
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            isEvil = false;
            playerIsInside = false;
            if (isOpen)
            {
                // A closed eye already shows the standard material from CloseEye, so only an open
                // one needs resetting.
                ChangeMaterial(standartMat);
            }
        }
    }

    private void ChangeMaterial(Material newMat)
    {
        mr.material = newMat;
        mr2.material = newMat;
    }

    private void LightenMaterial()
    {
        // Lighting needs both a player inside and an open eye. Entering a closed eye changes
        // nothing until it opens.
        if (playerIsInside && isOpen)
        {
            ChangeMaterial(lightedUp);
            if (isEvil)
            {
                // This overrides the lit material set just before.
                ChangeMaterial(evilMat);
            }
        }
    }
}
