/*
 * On start, loads each office's saved data and then pays offline earnings. It counts the whole
 * hours since the last recorded quit and passes that count to UpdatePerHour on every office. The
 * quit time is saved in OnDestroy as a binary DateTime string. InventoryManager's Update also
 * calls UpdatePerHour once each hour while the scene runs.
 */
using System;
using UnityEngine;

public class EnterPriseManager : MonoBehaviour
{
    public GameObject[] Offices;

    private static DateTime LastOnline
    {
        get
        {
            return DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("InventoryLastOnline", "0")));
        }
    }

    private void Start()
    {
        foreach (GameObject office in Offices)
            office.GetComponent<OfficeController>().LoadData();
        DateTime now = DateTime.Now;
        DateTime lastOnline = LastOnline;
        // A stored value of 0 means no quit has been recorded yet, so nothing is paid.
        if (lastOnline == DateTime.FromBinary(0L))
            return;
        TimeSpan timeSpan = now.Subtract(lastOnline);
        Debug.Log("Inventory Online: " + DateTime.Now);
        Debug.Log("Inventory Last Online: " + lastOnline);
        // Hours are truncated, so a gap of 1h59m counts as 1 and pays nothing; at least two whole
        // hours are needed.
        if ((int)timeSpan.TotalHours <= 1)
            return;
        Debug.Log("Update coin: " + (int)timeSpan.TotalHours + " Times");
        UpdatePerHour((uint)timeSpan.TotalHours);

    }

    public void UpdatePerHour(uint hour = 1)
    {
        foreach (GameObject office in Offices)
            office.GetComponent<OfficeController>().UpdateCoinPerHour(hour);
    }

    private void OnDestroy()
    {
        Debug.Log("Inventory Quit " + DateTime.Now);
        // Saved when this object is destroyed, which includes leaving the scene, so the next Start
        // measures from that moment.
        PlayerPrefs.SetString("InventoryLastOnline", DateTime.Now.ToBinary().ToString());
    }
}
