/*
 * Uses SceneBase unchanged and adds no behaviour of its own.
 */
using UnityEngine;

public class Scene01Scene : SceneBase
{
}
