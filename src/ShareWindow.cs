/*
 * Wires this window's back button and three share buttons; each share button calls WebHelper with
 * fixed placeholder text to post to Twitter, Facebook or email.
 */
using UnityEngine;

public class ShareWindow : Window
{
	public tk2dUIItem BackButton,ShareFB,ShareTwitter,ShareEmail;
	
	void Start()
	{
		BackButton.OnClick += () => {Back ();};
		ShareFB.OnClick+=FB;
		ShareTwitter.OnClick+=Twit;
		ShareEmail.OnClick+=Email;
	}
	
	void Twit()
	{
		WebHelper.ShareTwitter("Test text", "http://bit.ly/WJ34Qc", string.Empty, "en", "http://www.horrorgame.example/redirect.html");
	}
	void FB()
	{
		WebHelper.ShareFacebook("http://www.horrorgame.example/", "http://www.horrorgame.example/images/logo.jpg", "App name", "Test caption", string.Empty, "http://www.horrorgame.example/redirect.html");
	}
	void Email()
	{
		WebHelper.ShareEmail(string.Empty, "Slender saga", "Test body");
	}
}
