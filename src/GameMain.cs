using UnityEngine;

/// <summary>
/// The start: connects to the game server and shows GamePlay once the role's data has arrived.
/// </summary>
public class GameMain : MonoBehaviour
{
    /// <summary>
    /// The GamePlay root, given by the scene; it stays inactive until shown.
    /// </summary>
    public GameObject gamePlay;
    private bool shown;

    void Awake()
    {
        LogicService.GetInstance();
    }

    void Update()
    {
        if (shown || ServerData.GetRoleData() == null)
        {
            return;
        }
        shown = true;
        UIManager.GetInstance().ShowUI(UIManager.UIType.GamePlay, gamePlay);
    }
}
