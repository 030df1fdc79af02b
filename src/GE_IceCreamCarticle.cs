using UnityEngine;

/// <summary>
/// A blob that turns into a splat when it hits something.
/// </summary>
public class GE_IceCreamCarticle : MonoBehaviour {

    public Material blobMaterial;
    public Material splatMaterial;

    void Awake()
    {
        this.GetComponent<MeshRenderer>().sharedMaterial = blobMaterial;
    }

    void OnCollisionEnter( Collision other )
    {
        // The velocity is taken before the body is frozen, then the splat child is aimed along it.
        Vector3 velocity = this.GetComponent<Rigidbody>().velocity;
        this.GetComponent<Rigidbody>().isKinematic = true;
        this.GetComponent<MeshRenderer>().enabled = false;
        transform.GetChild( 0 ).gameObject.SetActive( true );
        transform.GetChild( 0 ).transform.LookAt( transform.GetChild( 0 ).transform.position + velocity, Vector3.up );
        transform.GetChild( 0 ).GetComponent<MeshRenderer>().sharedMaterial = splatMaterial;
    }

}
