/*
 * Builds network error channel names by joining "NetworkError", an underscore and the type.
 */
using System;
using UnityEngine;


public class ErrorChannel : MonoBehaviour
{
    private const String NETWORK_CHANNEL_NAME = "NetworkError";
    public static String GetNetworkChannel(String type)
    {
        return NETWORK_CHANNEL_NAME + "_" + type;
    }
}
