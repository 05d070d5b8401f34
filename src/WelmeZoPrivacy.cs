/*
 * Shows and hides a privacy panel through two button handlers, each first playing the shared
 * canvas laser sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WelmeZoPrivacy : MonoBehaviour
{
    public GameObject privacyPanel;
    private Animator blackAreaAnimator;

    public void OnPrivacyPolicyButton()
    {
        // The sound plays before the panel opens, so a null GeneralCanvas.instance would throw and
        // leave the panel unchanged.
        GeneralCanvas.instance.PlayLazerSound();
        privacyPanel.SetActive(true);
    }

    public void OnPrivacyOkButton()
    {
        GeneralCanvas.instance.PlayLazerSound();
        privacyPanel.SetActive(false);

    }
}
