/*
 * Animates a menu button in and out with HOTween bounce tweens, using the local position and text
 * scale recorded in Awake as the shown state.
 */
using UnityEngine;
using Holoville.HOTween;
using HHZ;

public class MenuButton : MonoBehaviour {

    public float speed = 0.5f;
    public float textSpeed = 0.5f;

    Vector3     finalPos;
    tk2dTextMesh    textMesh;
    Vector3     finalTextScale;

    void Awake() {
        finalPos = gameObject.transform.localPosition;
        textMesh = gameObject.GetComponentInChildren<tk2dTextMesh>();
        // Needs a tk2dTextMesh among the children; otherwise textMesh is null and this line
        // throws.
        finalTextScale = textMesh.transform.localScale;
    }

    public void ShowButton() {
        Debug.Log("-- Showing MenuButton: " + name);
        gameObject.transform.localPosition = Vector3.zero;
        HOTween.To(gameObject.transform, speed, "localPosition", finalPos, false, EaseType.EaseOutBounce, 0.0f);


        textMesh.transform.localScale = Vector3.zero;
        // The text pop starts after half the move time, so with speed 0.5 it begins at 0.25
        // seconds.
        HOTween.To(textMesh.transform, textSpeed, "localScale", finalTextScale, false, EaseType.EaseOutBounce, speed * 0.5f);
    }

    public void HideButton() {
        Debug.Log("-- Hiding MenuButton: " + name);
        gameObject.transform.localPosition = finalPos;
        HOTween.To(gameObject.transform, speed, "localPosition", Vector3.zero, false, EaseType.EaseInBounce, speed * 0.5f);

        textMesh.transform.localScale = finalTextScale;
        // Hiding reverses the order: the text shrinks at once and the move starts after half of
        // speed.
        HOTween.To(textMesh.transform, textSpeed, "localScale", Vector3.zero, false, EaseType.EaseInBounce, 0.0f);
    }
}
