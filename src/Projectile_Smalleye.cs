/// <summary>
/// Homing enemy shot that steers toward the object named PlayerPrefab and destroys itself after 20
/// seconds. A trigger hit from a Sword-tagged collider disables its collider and sound, frees its
/// rigidbody constraints and plays anim_blink. It then launches the shot and destroys it a second
/// later.
/// </summary>
[System.Serializable]
public class Projectile_Smalleye : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject player;
    public virtual System.Collections.IEnumerator Start()
    {
        player = UnityEngine.GameObject.Find("PlayerPrefab");
        yield return new UnityEngine.WaitForSeconds(20f);
        UnityEngine.Object.Destroy(gameObject);
    }
    public virtual void FixedUpdate()
    {
        UnityEngine.Debug.DrawRay(transform.position, -transform.right + (new UnityEngine.Vector3(0, 0, UnityEngine.Quaternion.LookRotation(player.transform.localPosition).z)), UnityEngine.Color.red);
        transform.LookAt(player.transform.position);
        // Keeps only a z rotation, taken from the x angle that LookAt produced, so the shot turns
        // within the 2D plane.
        transform.eulerAngles = new UnityEngine.Vector3(0, 0, transform.eulerAngles.x);
        rigidbody.velocity = UnityEngine.Vector3.ClampMagnitude(rigidbody.velocity, 4f);
        // Homing pauses while anim_blink plays, as it does after a sword hit; speed is clamped to
        // 4 either way.
        if (!animation.IsPlaying("anim_blink"))
            rigidbody.AddForce((player.transform.position - transform.position).normalized, UnityEngine.ForceMode.Acceleration);
    }
    public virtual void OnTriggerEnter(UnityEngine.Collider collider)
    {
        if (collider.tag == "Sword")
        {
            gameObject.collider.enabled = false;
            audio.enabled = false;
            rigidbody.constraints = UnityEngine.RigidbodyConstraints.None;
            animation.Play("anim_blink");
            StartCoroutine_Auto(Death());
        }
    }
    public virtual System.Collections.IEnumerator Death()
    {
        // An impulse of 20 along up plus the horizontal side away from the player, applied in the
        // shot's local axes.
        gameObject.rigidbody.AddRelativeForce(((new UnityEngine.Vector3(transform.position.x - player.transform.position.x, 0, 0).normalized + UnityEngine.Vector3.up) * 20f), UnityEngine.ForceMode.Impulse);
        yield return new UnityEngine.WaitForSeconds(1f);
        UnityEngine.Object.Destroy(gameObject);
    }
    public virtual void Main()
    {
    }
}
