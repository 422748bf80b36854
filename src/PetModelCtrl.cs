using UnityEngine;

/// <summary>
/// The parts of a pet model that the code reaches: its audio source and the head, mouth, shadow
/// and carry points.
/// </summary>
public class PetModelCtrl : MonoBehaviour
{
    public AudioSource mPetAudio;
    public Transform mTfHead;
    public Transform mTfMouth;
    public Transform mTfShadow;
    public Transform mTfTake;
}
