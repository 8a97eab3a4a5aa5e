// Stand-in for the iTween plug-in: RotateTo sets the end rotation at once, with no tween.
using UnityEngine;

public class iTween
{
    public static void RotateTo(GameObject target, Vector3 rotation, float time) => target.transform.eulerAngles = rotation;
}
