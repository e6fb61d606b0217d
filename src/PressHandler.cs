/*
 * Raises OnPress as soon as a pointer goes down on this object, rather than on release as a Button
 * click does.
 */
using UnityEngine;
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class PressHandler : MonoBehaviour, IPointerDownHandler {

    [Serializable]
    public class ButtonPressEvent : UnityEvent { }; 

    public ButtonPressEvent OnPress = new ButtonPressEvent();

    public void OnPointerDown(PointerEventData eventData) {
        OnPress.Invoke();
    }

}
