/*
 * Collects a name, age, gender and email from UI callbacks into fields, and on submit posts them
 * as JSON to a subscription endpoint, together with the brand and platform codes chosen in Start.
 * Start must run first, since it sets those codes and the "None" and empty defaults that Submit
 * treats as unfilled. Submit validates the fields and checks reachability. SendingHTTPRequest then
 * writes the body, waits for the response, and on success hides the buttons and stores a
 * PlayerPrefs "Subscription" flag. Start and TermsAndConditions read that flag to block a second
 * submission. Every error is shown by rewriting the text of the shared ErrorMessage object.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using System;
using System.Threading;
using Thread = System.Threading.Thread;
using ThreadPriority = System.Threading.ThreadPriority;
using UnityEngine.Networking;

using System.IO;
using System.Net;

public class Subscribe : MonoBehaviour {
	public enum Brand{
		SelroBex,
		IxvoRio,
		LanneZo,
		PritaLia,
		Melrovik,
		Whiplash,
		SelvaTix
	};

	public enum Platform{
		android,
		iOS
	};
	[Header("Required Info")]
	public Brand brand;
	public Platform platform;

	[Header("GameObjects")]
	public GameObject Window;
	public GameObject ErrorMessage;
	public GameObject SubmitButton;
    public GameObject BackgroundWorking;
    public GameObject SubscribeButton;

	string AppPackage;
	string AppName;
	string _platform;
	string PrivacyLink;
	string userName;
	string gender;
	string email;
	string age;
	bool termsAndConditions;
	string _brand;

	// Use this for initialization
	void Start () {


		// The "None" and empty defaults are the unfilled markers that Submit tests; the input and
		// dropdown callbacks overwrite them.
		userName = string.Empty;
		gender = "None";
		email = string.Empty;
		age = "None";
        AppPackage = Application.identifier;
		AppName = Application.productName;
		switch (platform) {
			case Platform.android:
				_platform = "android";
				break;
			case Platform.iOS:
				_platform = "iOS";
				break;
			default:
			break;
		}
		termsAndConditions  = false;
		// Each brand maps to a short code sent as "brand" and to the page OpenPrivacyPage opens;
		// an unlisted value leaves both null, which JsonEscape sends as an empty string.
		switch (brand) {
		case Brand.IxvoRio:
			_brand = "tgf";
			PrivacyLink = "http://publisher-a.example/privacy/";
			break;
		case Brand.SelroBex:
			_brand = "pelderix";
			PrivacyLink = "http://publisher-b.example/privacy/";
			break;
		case Brand.Melrovik:
			_brand = "melrovik";
			PrivacyLink = "http://publisher-c.example/privacy/";
			break;
		case Brand.PritaLia:
			_brand = "tgp";
			PrivacyLink = "http://publisher-d.example/privacy/";
			break;
		case Brand.LanneZo:
			_brand = "vg";
			PrivacyLink = "http://publisher-e.example/privacy/";
			break;
		case Brand.Whiplash:
			_brand = "wpl";
			PrivacyLink = "http://www.publisher-f.example/privacypolicy";
			break;
		case Brand.SelvaTix:
			_brand = "ids";
			PrivacyLink = "http://publisher-g.example/privacy/";
			break;
		default:
			break;
		}


        // A nonzero flag, written only after a successful post, means this device already
        // subscribed, so both buttons are hidden from the start.
        if(PlayerPrefs.GetInt("Subscription", 0)!=0)
        {
            SubscribeButton.SetActive(false);
            SubmitButton.SetActive(false);
        }
        

    }
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Register(){
		Window.SetActive (true);
		ErrorMessage.SetActive (false);
        BackgroundWorking.SetActive(false);
	}
	public void Cancel(){
		Window.SetActive (false);
	}
		


	public void Submit(){
		Debug.Log ("{\"name\":\""+userName+"\",\"age\":\""+age+"\",\"gender\":\""+gender+"\",\"game\":\""+AppName+"\",\"email\":\""+email+"\",\"brand\":\""+_brand+"\",\"platform\":\""+_platform+"\"}");

        // Rejects the form while any field still holds its Start default; EmailEditing clears
        // email on invalid input, so a bad address also fails here.
        if ((gender == "None") ||
            (userName == string.Empty) ||
            (age == "None") ||
             (email == string.Empty)) {
            ErrorMessage.GetComponent<Text>().text = "Please Fill all Require fields for subscription.";
            ErrorMessage.SetActive(true);
            return;
        }

        // Reachability only tells whether a network is available, not whether the server answers;
        // those failures surface in SendingHTTPRequest's catch.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            BackgroundWorking.SetActive(true);
            ErrorMessage.SetActive(false);
            SendingHTTPRequest();
          
        }
        else
        {
            ErrorMessage.GetComponent<Text>().text = "No Internet Connection! Try later.";
            ErrorMessage.SetActive(true);
        }
    }
    private void SendingHTTPRequest()
    {
        try
        {
            // The request runs synchronously: GetRequestStream and GetResponse block until they
            // finish or time out.
            var request = (HttpWebRequest)WebRequest.Create("https://publisher-c.example/ads_mgmt/controllers/set_subscription.php");
            request.Method = "POST";
            request.ContentType = "application/json";
            request.Accept = "Accept=text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
            // Timeout is in milliseconds, so three seconds; on expiry the call throws
            // WebException, caught below.
            request.Timeout = 3000;

            // Disposing the writer closes the request stream, which has to happen before
            // GetResponse is called.
            using (var streamWriter = new StreamWriter(request.GetRequestStream()))
            {
                // Each value goes through JsonEscape, so quotes or control characters in user
                // input keep the body valid JSON, e.g. a name Ann "Jo" is sent as Ann \"Jo\".
                string json = "{\"name\":\"" + JsonEscape(userName) + "\"," +
                                "\"age\":\"" + JsonEscape(age) + "\"," +
                                "\"gender\":\"" + JsonEscape(gender) + "\"," +
                                "\"game\":\"" + JsonEscape(AppName) + "\"," +
                                "\"email\":\"" + JsonEscape(email) + "\"," +
                                "\"brand\":\"" + JsonEscape(_brand) + "\"," +
                                "\"platform\":\"" + JsonEscape(_platform) + "\"}";

                streamWriter.Write(json);
                streamWriter.Flush();
            }
            Debug.Log(request.RequestUri);
            Debug.Log(request);

            var response = (HttpWebResponse)request.GetResponse();

            if ((int)response.StatusCode == 408)
            {
                ErrorMessage.transform.GetChild(0).GetComponent<Text>().text = "Connection Timeout! Try again.";
                BackgroundWorking.SetActive(false);
                ErrorMessage.SetActive(true);
                return;
            }

            using (var streamReader = new StreamReader(response.GetResponseStream()))
            {
                var result = streamReader.ReadToEnd();
                Debug.Log(result);
                Console.WriteLine(result);
            }
            // Reached only when GetResponse returned without throwing; the response body is logged
            // but not inspected.
            SubscribeButton.SetActive(false);
            SubmitButton.SetActive(false);
            PlayerPrefs.SetInt("Subscription", 1);
            Window.SetActive(false);
            BackgroundWorking.SetActive(false);

        }
        catch (System.Net.WebException ex)
        {
            // Any WebException, whether timeout, lookup failure or an error status, gets the same
            // message, and the busy indicator is hidden so the form can be retried.
            Console.WriteLine(ex.Message);
            ErrorMessage.GetComponent<Text>().text = "Connection Timeout! Try again.";
            BackgroundWorking.SetActive(false);
            ErrorMessage.SetActive(true);
        }

    }
    private static string JsonEscape(string value)
    {
        if (value == null)
            return string.Empty;
        var sb = new System.Text.StringBuilder(value.Length);
        foreach (char c in value)
        {
            if (c == '"' || c == '\\')
                sb.Append('\\').Append(c);
            else if (c < 0x20 || c == '\u2028' || c == '\u2029')
                sb.Append("\\u").Append(((int)c).ToString("x4"));
            else
                sb.Append(c);
        }
        return sb.ToString();
    }
	/// <summary>
	/// Child index 2 of each field is used as its required-field marker, shown while the field is
	/// empty or unselected.
	/// </summary>
	public void NameEditing(InputField nameField){
		if (nameField.text == string.Empty) {
			nameField.transform.GetChild (2).gameObject.SetActive (true);
		} else {
			nameField.transform.GetChild (2).gameObject.SetActive (false);
		}
		userName = nameField.text;
		Debug.Log ("UserName: " + userName);
	}

	/// <summary>
	/// Index 0 is treated as no choice, and indices 1 to 3 map to the ages 18, 30 and 50; any other
	/// index shows the marker but leaves age unchanged, so an earlier choice stays.
	/// </summary>
	public void AgeSelection(Dropdown ageDropdown){
		if (ageDropdown.value == 1) {
			age = "18";
			ageDropdown.transform.GetChild (2).gameObject.SetActive (false);
		} else if (ageDropdown.value == 2) {
			age = "30";
			ageDropdown.transform.GetChild (2).gameObject.SetActive (false);
		} else if (ageDropdown.value == 3) {
			age = "50";
            ageDropdown.transform.GetChild (2).gameObject.SetActive (false);
		} else {
			ageDropdown.transform.GetChild (2).gameObject.SetActive (true);
		}
		Debug.Log ("Age: " + age);
	}
	
	public void EmailEditing(InputField emailField){
		// Stores the address only when it matches; otherwise email is cleared so that Submit
		// rejects the form.
		if (IsValidEmail (emailField.text)) {
			email = emailField.text;
			ErrorMessage.SetActive (false);
			emailField.transform.GetChild (2).gameObject.SetActive (false);
		} else {
			email = string.Empty;
			ErrorMessage.GetComponent<Text> ().text = "Invalid Email! Kindly Correct your Email Address";
			ErrorMessage.SetActive (true);
			emailField.transform.GetChild (2).gameObject.SetActive (true);
		}
		Debug.Log ("Email: " + email);
	}
	bool IsValidEmail(string address){
		var emailRegex = new System.Text.RegularExpressions.Regex(@"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,})+)$");
		var match = emailRegex.Match(address);
		return match.Success;
	}
	/// <summary>
	/// Index 1 is male and 2 female; anything else shows the marker and keeps the previous gender.
	/// </summary>
	public void GenderSelection(Dropdown genderDropdown){
		if (genderDropdown.value == 1) {
			gender = "male";
             genderDropdown.transform.GetChild (2).gameObject.SetActive (false);
		} else if (genderDropdown.value == 2) {
			gender = "female";
            genderDropdown.transform.GetChild (2).gameObject.SetActive (false);
		} else {
			genderDropdown.transform.GetChild (2).gameObject.SetActive (true);
		}
		Debug.Log ("Gender" + gender);
	}

	public void TermsAndConditions(){
		// Each call flips the flag, so this is meant for a toggle; Submit becomes interactable
		// only while the flag is on and no subscription is stored.
		termsAndConditions = !termsAndConditions;
		if (termsAndConditions&& (PlayerPrefs.GetInt ("Subscription", 0) == 0)) {
			SubmitButton.GetComponent<Button> ().interactable = true;
		} else {
			SubmitButton.GetComponent<Button> ().interactable = false;
		}
		Debug.Log ("TermsAndConditions: " + termsAndConditions);

	}

	public void OpenPrivacyPage(){
		Application.OpenURL (PrivacyLink);
	}




}
