[System.Serializable]
public class Projectile_Smalleye : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject player;
    public virtual System.Collections.IEnumerator Start()
    {
        player = UnityEngine.GameObject.Find("PlayerPrefab");
        yield return new UnityEngine.WaitForSeconds(20f);
        UnityEngine.Object.Destroy((UnityEngine.Object)((UnityEngine.Component)(UnityEngine.MonoBehaviour)this).gameObject);
    }
    public virtual void FixedUpdate()
    {
        UnityEngine.Debug.DrawRay(((UnityEngine.Component)(UnityEngine.MonoBehaviour)this).transform.position, -((UnityEngine.Component)(UnityEngine.MonoBehaviour)this).transform.right + (new UnityEngine.Vector3(0, 0, UnityEngine.Quaternion.LookRotation(player.transform.localPosition).z)), UnityEngine.Color.red);
        ((UnityEngine.Component)(UnityEngine.MonoBehaviour)this).transform.LookAt(player.transform.position);
        ((UnityEngine.Component)(UnityEngine.MonoBehaviour)this).transform.eulerAngles = new UnityEngine.Vector3(0, 0, ((UnityEngine.Component)(UnityEngine.MonoBehaviour)this).transform.eulerAngles.x);
        ((UnityEngine.Component)(UnityEngine.MonoBehaviour)this).rigidbody.velocity = UnityEngine.Vector3.ClampMagnitude(((UnityEngine.Component)(UnityEngine.MonoBehaviour)this).rigidbody.velocity, (float)4);
        if (!((UnityEngine.Component)(UnityEngine.MonoBehaviour)this).animation.IsPlaying("anim_blink"))
            ((UnityEngine.Component)(UnityEngine.MonoBehaviour)this).rigidbody.AddForce((player.transform.position - ((UnityEngine.Component)(UnityEngine.MonoBehaviour)this).transform.position).normalized, UnityEngine.ForceMode.Acceleration);
    }
    public virtual void OnTriggerEnter(UnityEngine.Collider collider)
    {
        if (((UnityEngine.Component)collider).tag == "Sword")
        {
            ((UnityEngine.Component)this).gameObject.collider.enabled = false;
            ((UnityEngine.Behaviour)(UnityEngine.AudioSource)((UnityEngine.Component)(UnityEngine.MonoBehaviour)this).audio).enabled = false;
            ((UnityEngine.Component)((UnityEngine.Component)this).gameObject.rigidbody).rigidbody.constraints = UnityEngine.RigidbodyConstraints.None;
            ((UnityEngine.Component)(UnityEngine.MonoBehaviour)this).animation.Play("anim_blink");
            StartCoroutine_Auto(Death());
        }
    }
    public virtual System.Collections.IEnumerator Death()
    {
        ((UnityEngine.Component)this).gameObject.rigidbody.AddRelativeForce(((new UnityEngine.Vector3(((UnityEngine.Component)(UnityEngine.MonoBehaviour)this).transform.position.x - player.transform.position.x, 0, 0).normalized + UnityEngine.Vector3.up) * (float)20), UnityEngine.ForceMode.Impulse);
        yield return new UnityEngine.WaitForSeconds(1f);
        UnityEngine.Object.Destroy((UnityEngine.Object)((UnityEngine.Component)(UnityEngine.MonoBehaviour)this).gameObject);
    }
    public virtual void Main()
    {
    }
}
