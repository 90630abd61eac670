/*
 * Moves a bullet along its own forward axis each frame and destroys it Life_Time seconds after
 * Start; BT sets the speed: 20 for pistol, 25 for rifle and SMG, 30 for machine gun.
 */
using UnityEngine;

public class Bullet_Move : MonoBehaviour
{
    public enum BulletType { PistolBullet, RifleBullet, SMGBullet, MachineGunBullet }
    public BulletType BT;
    public float Life_Time = 3f;

    void Start()
    {
        Destroy(gameObject, Life_Time);
    }

    void Update()
    {
        float speed = 20f;
        switch (BT)
        {
            case BulletType.RifleBullet:
            case BulletType.SMGBullet:
                speed = 25f;
                break;
            case BulletType.MachineGunBullet:
                speed = 30f;
                break;
        }
        transform.Translate(Vector3.forward * speed * Time.deltaTime);
    }
}
