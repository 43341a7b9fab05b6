using UnityEngine;

public class OffScreenDestroy : MonoBehaviour
{
    public SpriteRenderer Renderer; //if the renderer of the object is not being shown anymore, it remove after time.
    public float Delay = 3;

    private void Update()
    {
        // For the first Delay seconds, invisibility is ignored so objects spawned off-screen can
        // enter view. The y bounds of -7 and 15 apply at any time.
        if (Delay <= 0)
        {
            if (!Renderer.isVisible)
            {
                Destroy(gameObject);
            }
        }
        else
        {
            Delay -= Time.deltaTime;
        }
        //If it goes out of the reality bounds
        if (transform.position.y <= -7 || transform.position.y > 15)
        {

            Destroy(gameObject);
        }
    }
}
