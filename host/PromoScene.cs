// Scene "GamePlay", the main menu's cross-promotion image and subscription form.
using TorteTo;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Adds the cross-promotion image button and the subscription form under the main menu, wiring
	/// each form control's change event to the Subscribe method for that field.
	/// </summary>
	static void BuildPromo (GameObject menu)
	{
		GameObject promo = Obj ("CrossPromo", menu, true, typeof (Image), typeof (Button));
		var cross = promo.AddComponent<CustomCrossPromo> ();
		cross.ApplicationPackage = Program.PackageId;

		GameObject form = Obj ("Subscribe", menu);
		var subscribe = form.AddComponent<Subscribe> ();
		subscribe.SubscribeButton = Btn ("Register", form);
		subscribe.Window = Obj ("Window", form, false);
		// The error message is hidden with its own Text, plus a Detail text child.
		subscribe.ErrorMessage = Obj ("ErrorMessage", subscribe.Window, false, typeof (Text));
		Ui<Text> ("Detail", subscribe.ErrorMessage);
		var userName = Field<InputField> ("Name", subscribe.Window);
		// Each listener ignores the event's value and hands the control itself to the Subscribe
		// method.
		userName.onEndEdit.AddListener (s => subscribe.NameEditing (userName));
		var age = Field<Dropdown> ("Age", subscribe.Window);
		age.onValueChanged.AddListener (v => subscribe.AgeSelection (age));
		var gender = Field<Dropdown> ("Gender", subscribe.Window);
		gender.onValueChanged.AddListener (v => subscribe.GenderSelection (gender));
		var email = Field<InputField> ("Email", subscribe.Window);
		email.onEndEdit.AddListener (s => subscribe.EmailEditing (email));
		Btn ("Terms", subscribe.Window);
		subscribe.SubmitButton = Btn ("Submit", subscribe.Window);
		// Submit starts disabled, so a tap on it reports that it can't be pressed until something
		// enables it.
		subscribe.SubmitButton.GetComponent<Button> ().interactable = false;
		Btn ("Cancel", subscribe.Window);
		Btn ("Privacy", subscribe.Window);
		subscribe.BackgroundWorking = Obj ("Working", subscribe.Window, false);
	}

	/// <summary>A form field; its third child is the mark that Subscribe shows while the field is unfilled or wrong.</summary>
	static T Field<T> (string name, GameObject window) where T : Component
	{
		var field = Ui<T> (name, window);
		// Text and Placeholder are created first so that Required lands at index 2, the third
		// child.
		Obj ("Text", field.gameObject);
		Obj ("Placeholder", field.gameObject);
		Obj ("Required", field.gameObject, false);
		return field;
	}
}
