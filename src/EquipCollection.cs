using PlanTable;
using UnityEngine;

/// <summary>
/// Equipment collection page: one EquipCollectionSlot per EquipShow set, shown with the role's
/// collection of that set.
/// </summary>
public class EquipCollection : MonoBehaviour
{
    void OnEnable()
    {
        var content = transform.Find("view/Content");
        var index = 0;
        foreach (var cnf in ConfigManager.GetConfigList<EquipShow>())
        {
            index = content.ReloadViewListWithOldChild(index, child =>
            {
                LogicSer.EquipCollection collection;
                ServerData.ResEquipCollectionInfo.CollectionInfo.TryGetValue(cnf.Id, out collection);
                child.GetComponent<EquipCollectionSlot>().Show(cnf, collection);
            });
        }
    }
}
