/*
 * Declares the status kinds and stores one status type per instance.
 */
using UnityEngine;

public class Status
{
    public enum StatusType
    {
        SEDUCED
    }

    StatusType statusType;

}
