/*
 * Holds public handlers for an intro sequence that play its voice and effect clips through this
 * object's AudioSource and switch scene objects on and off. The int parameters are unused.
 * Enemy_Back sends the enemy back, shows the gun and runs AttackHappen. AttackHappen plays two
 * attack clips together and the bone-break clip 1.5 seconds later, and Next_ hands over to the
 * next object.
 */
using UnityEngine;

public class First_Anim_Cam : MonoBehaviour
{
    public GameObject Fader;
    public GameObject Parent;
    public GameObject Next;
    public GameObject Player;
    public GameObject Enemy;
    public GameObject NightVision;
    public GameObject Gun;
    public GameObject Obj;
    public AudioClip boneBreak, Attack_1, attack_2, DontKill, DontMove, policeRadio;
    private void Update()
    {
    }
    public void Hide_Object()
    {
        Obj.SetActive(false);
    }
    public void StartPLayer(int n)
    {
        GetComponent<AudioSource>().PlayOneShot(DontMove);
        Player.SetActive(true);
    }

    void _playDontKilme()
    {
        GetComponent<AudioSource>().PlayOneShot(DontKill);
        
    }

    public void AttackHappen()
    {
        GetComponent<AudioSource>().PlayOneShot(Attack_1);
        GetComponent<AudioSource>().PlayOneShot(attack_2);
        // Invoke finds BoneBreakage by its name string, so renaming the method silently drops the
        // delayed sound.
        Invoke("BoneBreakage", 1.5f);
    }

    public void BoneBreakage()
    {
        GetComponent<AudioSource>().PlayOneShot(boneBreak);
    }

    public void _PlayRadio()
    {
        GetComponent<AudioSource>().PlayOneShot(policeRadio);
    }

    public void NV_Active(int n)
    {
        NightVision.GetComponent<Animator>().enabled = true;
    }
    public void Enemy_Back(int n)
    {
        Enemy.GetComponent<Animator>().SetTrigger("Back");
        Enemy.GetComponent<MoveBack>().enabled = true;
        Gun.SetActive(true);
        AttackHappen();
    }
    public void Fade(int n)
    {
        Fader.GetComponent<gameplay_Fade>().FadeIn();
    }
    public void Next_()
    {
        Next.SetActive(true);
        Parent.SetActive(false);
    }
}
