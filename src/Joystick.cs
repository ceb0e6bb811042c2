/*
 * Virtual joystick driven by UI pointer events. A press or drag maps the pointer into the
 * background image's rectangle, gives an input vector clamped to unit length and moves the knob to
 * match. Release resets both. Input and PointerId expose the current vector and the touching
 * pointer, which is -1 when none.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Joystick : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
{
	[SerializeField] private Image bgImg;
	[SerializeField] private Image knobImg;

	private Vector2 inputVector;
	private int pointerId = -1;

	public Vector2 Input { get{ return inputVector; } }
	public int PointerId { get { return pointerId; } }

	public virtual void OnPointerDown(PointerEventData eventData)
	{
		OnDrag(eventData);
	}

	public virtual void OnDrag(PointerEventData eventData)
	{
		Vector2 pos;
		if(RectTransformUtility.ScreenPointToLocalPointInRectangle(bgImg.rectTransform, eventData.position, eventData.pressEventCamera, out pos))
		{
			// Dividing by the size and doubling below maps the rectangle to -1..1 when the pivot
			// is centred, e.g. 50 right of centre on a 200-wide image gives 0.25, then 0.5.
			pos.x = (pos.x/bgImg.rectTransform.sizeDelta.x);
			pos.y = (pos.y/bgImg.rectTransform.sizeDelta.y);

			inputVector = new Vector2(pos.x * 2, pos.y * 2);
			inputVector = (inputVector.magnitude > 1.0f) ? inputVector.normalized : inputVector;

			// The knob moves at most 40% of the background size from centre; full deflection on a
			// 200-wide image puts it 80 units out.
			knobImg.rectTransform.anchoredPosition = new Vector2(inputVector.x * (bgImg.rectTransform.sizeDelta.x / 2.5f), inputVector.y * (bgImg.rectTransform.sizeDelta.y / 2.5f));
			pointerId = eventData.pointerId;
		}
	}

	public virtual void OnPointerUp(PointerEventData eventData)
	{
		inputVector = Vector2.zero;
		knobImg.rectTransform.anchoredPosition = Vector2.zero;
		pointerId = -1;
	}
}
