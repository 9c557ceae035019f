/*
 * Owns an AdOrderList created empty at construction; add_data appends one entry through
 * add_Addata.
 */
using UnityEngine;

public class AdOrderHandler
{
    public AdOrderList order_list;

    public AdOrderHandler() {
        order_list = new AdOrderList();
    }

    public void add_data(int set_AdOrder, string set_AdOrderName, int set_AdNumber) {
        order_list.add_Addata(set_AdOrder,set_AdOrderName, set_AdNumber);
    }

}
