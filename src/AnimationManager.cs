/*
 * Asks UIManager to refresh its using-item display, passing true for all four flags.
 */
using UnityEngine;
using System.Security.Cryptography;
using LitJson;

public class AnimationManager : MonoBehaviour
{
    private void Awake()
    {
    }

    public void AnimIconUpdate()
    {
        UIManager.GetInstance().UpdateUsingItems(true, true, true, true);
    }
}
