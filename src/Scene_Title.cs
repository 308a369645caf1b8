using UnityEngine;

/// <summary>
/// Title scene references, all wired in the inspector; the class holds no logic.
/// </summary>
public class Scene_Title : MonoBehaviour
{
    public Canvas UICanvas; 
    public SetUIBoundsForNotch UIBounds;
    
    public UnityEngine.UI.Image BlackMask;

    public GameObject InitGO;
    public Animator IntroAni;
    public Animator LogoAni;
    public UnityEngine.UI.Button StartButton;
    public GameObject CopyRight;
}
