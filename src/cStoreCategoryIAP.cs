/*
 * Adds nothing to the base store category and works exactly as it does.
 */
using UnityEngine;
using Soomla.Store;
using TMPro;
using Soomla;
using ElneRex;

public class cStoreCategoryIAP : cStoreCategory 
{

  
}
