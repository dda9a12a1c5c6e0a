/*
 * An empty MonoBehaviour that declares no fields or methods.
 */
using UnityEngine;
using DG.Tweening;

public class CommpentMananger : MonoBehaviour
{

}
