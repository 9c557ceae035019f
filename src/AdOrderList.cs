/*
 * AdOrderData holds one ad order's three values as given; AdOrderList keeps them in insertion
 * order in a list its constructor creates empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class AdOrderData {
    public int AdOrder;
    public string AdOrderName;
    public int AdNumber;

    public AdOrderData(int set_AdOrder, string set_AdOrderName, int set_AdNumber) {
        AdOrder = set_AdOrder;
        AdOrderName = set_AdOrderName;
        AdNumber = set_AdNumber;
    }


}

public class AdOrderList
{
   public List<AdOrderData> ad_list;

    public AdOrderList() {
        ad_list = new List<AdOrderData>();
    }

    /// <summary>
    /// No check for duplicate orders or names; entries are only appended, never sorted.
    /// </summary>
    public void add_Addata(int set_AdOrder, string set_AdOrderName, int set_AdNumber)
    {
        ad_list.Add(new AdOrderData(set_AdOrder, set_AdOrderName, set_AdNumber));
    }
}
