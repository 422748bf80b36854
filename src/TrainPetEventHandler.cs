/*
 * Reuses RoomPetEventHandler unchanged, including its train-mode checks and gesture handling.
 */
using UnityEngine;

public class TrainPetEventHandler : RoomPetEventHandler
{
}
