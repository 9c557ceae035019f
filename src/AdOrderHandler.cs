using UnityEngine;

/// <summary>
/// The field named instance is a separate list for each handler, not a shared one.
/// </summary>
public class AdOrderHandler
{
    public AdOrderList instance;

    public AdOrderHandler() {
        instance = new AdOrderList();
    }

    public void add_data(int set_AdOrder, string set_AdOrderName, int set_AdNumber) {
        instance.add_Addata(set_AdOrder,set_AdOrderName, set_AdNumber);
    }

}
