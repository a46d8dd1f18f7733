/*
 * Invokes an inspector-configured UnityEvent when a 2D trigger is entered by a collider with a
 * given name.
 */
using UnityEngine;
using UnityEngine.Events;

public class ScrollRectMoverTrigger : MonoBehaviour
{
    [Space]
    [SerializeField] string onTriggerEnterColliderName;
    [SerializeField] UnityEvent onTriggerEnterEvent;

    public string OnTriggerEnterColliderName { get => onTriggerEnterColliderName; set => onTriggerEnterColliderName = value; }
    public UnityEvent OnTriggerEnterEvent { get => onTriggerEnterEvent; set => onTriggerEnterEvent = value; }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Matching uses the exact object name, so instantiated clones, whose names gain a suffix,
        // do not fire the event.
        if (collision.name == OnTriggerEnterColliderName) OnTriggerEnterEvent.Invoke();
    }
}
