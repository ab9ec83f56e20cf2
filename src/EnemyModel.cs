using System.Collections.Generic;
using UnityEngine;

public class EnemyModel : MonoBehaviour {
    /// <summary>
    /// The tag of what this enemy attacks.
    /// </summary>
    public string oppositeTag;
    public List<BodyPart> bodyPaths;
}
