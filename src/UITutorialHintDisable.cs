/*
 * Makes the button on the same object report its hint through UITutorialHint.SetHint when clicked,
 * provided a hint is set and its prerequisite is None or already ended.
 */
using UnityEngine;
using View;

public class UITutorialHintDisable : MonoBehaviour
{
    [SerializeField]
    UITutorialHint.Hint preRequisite;
    [SerializeField]
    UITutorialHint.Hint hint;

    UIButton btn;

    void Start() {
        btn = GetComponent<UIButton>();
        if (btn != null) {
            btn.Bind(Click);
        }
    }

    void OnDestroy() {
        if (btn != null) {
            btn.Unbind(Click);
        }
    }

    void Click() {
        if (hint != UITutorialHint.Hint.None) {
            if(preRequisite == UITutorialHint.Hint.None || UITutorialHint.IsHintEnded(preRequisite)) {
                UITutorialHint.SetHint(hint);
            }
        }
    }
}
