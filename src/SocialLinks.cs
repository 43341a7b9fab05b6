/*
 * Opens or closes a social links menu through animator triggers and opens given URLs.
 */
using UnityEngine;

public class SocialLinks : MonoBehaviour
{
    public Animator animator;

    public GameObject socialLinksMenu;

    public void SwitchMenu()
    {
        // A zero scale counts as closed, so Open fires; any other scale fires Close.
        if(socialLinksMenu.transform.localScale == Vector3.zero)
        {
            animator.SetTrigger("Open");
        }
        else
        {
            animator.SetTrigger("Close");
        }
    }
    
    public void OpenURL(string url)
    {
        Application.OpenURL(url);
    }
}
