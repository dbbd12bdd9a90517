// Scene "GamePlay", the main menu's cross-promotion image and subscription form.
using TorteTo;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void BuildPromo (GameObject menu)
	{
		GameObject promo = Obj ("CrossPromo", menu, true, typeof (Image));
		var cross = promo.AddComponent<CustomCrossPromo> ();
		cross.ApplicationPackage = Program.PackageId;

		GameObject form = Obj ("Subscribe", menu);
		var subscribe = form.AddComponent<Subscribe> ();
		subscribe.SubscribeButton = Btn ("Register", form);
		subscribe.Window = Obj ("Window", form, false);
		subscribe.ErrorMessage = Obj ("ErrorMessage", subscribe.Window, false, typeof (Text));
		Ui<Text> ("Detail", subscribe.ErrorMessage);
		subscribe.SubmitButton = Btn ("Submit", subscribe.Window);
		subscribe.BackgroundWorking = Obj ("Working", subscribe.Window, false);
		Ui<InputField> ("Name", subscribe.Window);
		Ui<InputField> ("Email", subscribe.Window);
		Ui<Dropdown> ("Age", subscribe.Window);
		Ui<Dropdown> ("Gender", subscribe.Window);
	}
}
