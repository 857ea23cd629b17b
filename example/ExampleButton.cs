// A clickable GUI object: calls the handler a designer would bind to the button.
using System;
using UnityEngine;

public class ExampleButton : MonoBehaviour
{
	public Action onClick;
}
