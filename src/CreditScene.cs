/*
 * Return button handler pushes the title scene through SceneControll.
 */
using UnityEngine;

public class CreditScene : MonoBehaviour {

    public  void returnButton_Click() {
        SceneControll.PushScene(SceneControll.SceneNo.Title);
    }
}
