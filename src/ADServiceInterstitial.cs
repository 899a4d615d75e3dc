/*
 * Interstitial format adding nothing to the inherited ADServiceFormat state.
 */
using UnityEngine;

public class ADServiceInterstitial : ADServiceFormat
{


}
