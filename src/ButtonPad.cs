/*
 * Tracks four on-screen buttons with two flags each. A held flag follows pointer down and up. A
 * pressed flag is set on pointer down and cleared by a coroutine at the end of that frame, so
 * polling scripts see a press for a single frame. The *_OnPinterDown and *_OnPointerUp methods are
 * public so pointer events can call them, and other scripts read the read-only properties.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ButtonPad : MonoBehaviour {
	bool button1Pressed = false;
	bool button1Held = false;
	bool button2Pressed = false;
	bool button2Held = false;
	bool button3Pressed = false;
	bool button3Held = false;
	bool button4Pressed = false;
	bool button4Held = false;

	public bool Button1Pressed {
		get { return button1Pressed; }
	}

	public bool Button1Held {
		get { return button1Held; }
	}

	public bool Button2Pressed {
		get { return button2Pressed; }
	}

	public bool Button2Held {
		get { return button2Held; }
	}

	public bool Button3Pressed {
		get { return button3Pressed; }
	}

	public bool Button3Held {
		get { return button3Held; }
	}

	public bool Button4Pressed {
		get { return button4Pressed; }
	}

	public bool Button4Held {
		get { return button4Held; }
	}



	/// <summary>
	/// Pressed and Held both turn true here. ResetButton1 clears only Pressed, after
	/// WaitForEndOfFrame, so Held stays true until Button1_OnPointerUp runs.
	/// </summary>
	public void Button1_OnPinterDown() {
		button1Pressed = true;
		button1Held = true;
		StartCoroutine (ResetButton1 ());
	}

	public void Button1_OnPointerUp() {
		button1Held = false;
	}

	public void Button2_OnPinterDown() {
		button2Pressed = true;
		button2Held = true;
		StartCoroutine (ResetButton2 ());
	}

	public void Button2_OnPointerUp() {
		button2Held = false;
	}

	public void Button3_OnPinterDown() {
		button3Pressed = true;
		button3Held = true;
		StartCoroutine (ResetButton3 ());
	}

	public void Button3_OnPointerUp() {
		button3Held = false;
	}

	public void Button4_OnPinterDown() {
		button4Pressed = true;
		button4Held = true;
		StartCoroutine (ResetButton4 ());
	}

	public void Button4_OnPointerUp() {
		button4Held = false;
	}

	/// <summary>
	/// btnNumber is one-based: button 1 maps to child 0, so the children must be ordered as buttons
	/// 1 to 4.
	/// </summary>
	public void EnableButton(int btnNumber, bool enable) {
		transform.GetChild (btnNumber - 1).gameObject.SetActive (enable);
	}

	IEnumerator ResetButton1() {
		yield return new WaitForEndOfFrame ();
		button1Pressed = false;
	}

	IEnumerator ResetButton2() {
		yield return new WaitForEndOfFrame ();
		button2Pressed = false;
	}

	IEnumerator ResetButton3() {
		yield return new WaitForEndOfFrame ();
		button3Pressed = false;
	}

	IEnumerator ResetButton4() {
		yield return new WaitForEndOfFrame ();
		button4Pressed = false;
	}
}
