/*
 * Stage-select Menu that adds only serialized references to its buttons and frames; sliding and
 * pausing come from Menu.
 */
using UnityEngine;

public class MenuInStageSelect : Menu {
    [SerializeField]
    GameObject buttonHome;
    [SerializeField]
    GameObject buttonStore;
    [SerializeField]
    GameObject buttonItems;
    [SerializeField]
    GameObject buttonDaily;
    [SerializeField]
    GameObject buttonTrophies;
    [SerializeField]
    GameObject bgFrame;
    [SerializeField]
    GameObject overlayFrame;

}
