/*
 * Empty type that EnterState receives and BaseState keeps as state data.
 */
using UnityEngine;

public class IEngineStateData
{
}
