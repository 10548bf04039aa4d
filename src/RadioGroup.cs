using UnityEngine;

public class RadioGroup : MonoBehaviour {

	public GameObject[] elements;
	public RadioGroup ()
	{

	}
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}
	public void Select(tk2dUIItem item)
	{
		// Element names must be integer indices; other names throw here.
		int i=int.Parse(item.name);
		_select(i);
	}
	public void Select(GameObject obj)
	{
		int i=int.Parse(obj.name);
		_select(i);
	}
	public void Select(int index)
	{
		Debug.Log(index, this);
		_select(index);
	}
	private void _select(int i)
	{
		// Out-of-range indices fall back to the first element; negative ones are not handled.
		if(i>=elements.Length)
			i=0;
		for (int j = 0; j<elements.Length; j++) 
		{
			elements[j].SetActive(false);
		}
		elements[i].SetActive(true);
	}
}
