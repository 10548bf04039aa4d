using UnityEngine;

public class SelectLevelStartWindow : Window
{
	public tk2dUIItem BackButton;
	
	public SelectLevelStartWindow ()
	{}
		
	// Use this for initialization
	public void Start () 
	{
		BackButton.OnClick += delegate{
			Back();

		};
	}
}
