using UnityEngine;

public class GUIOverlay : MonoBehaviour {

	/// <summary>
	/// Static, so the console state and log are shared by every instance.
	/// </summary>
	static bool isToggled;			// toggle for the window to appear or disappear

	private static string textFieldString = string.Empty; 
	private static string boxString = "Calamity Debug Log - Press ESC to Close";
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () 
	{
		// Backquote opens the console. Escape or the word exit closes it.
		if(Input.GetKeyDown(KeyCode.BackQuote))
		{
			isToggled = true;
		}
	}
	
	void OnGUI(){
		
		if(isToggled)
		{
			//Make the window
        	GUI.Box(new Rect (10, 10, Screen.width / 2, Screen.height / 3), boxString); 
			GUI.SetNextControlName("TextFieldString");
			textFieldString = GUI.TextField(new Rect(20, Screen.height / 3 - 20, Screen.width / 2 - 20, 20), textFieldString);
			// Focus is forced on every GUI pass so typed keys always go into the field.
			GUI.FocusControl("TextFieldString");
			
			//Clears the "`" from character
			if(textFieldString == "`")
			{
				// The backquote that opened the console can arrive as the field's first character,
				// so it is dropped here.
				textFieldString = string.Empty;
			}
			
			//Processes the entered text
			if(Event.current.keyCode == KeyCode.Return)
			{	//If you haven't inputted nothing, add the next to the box.
				if(textFieldString != string.Empty)
				{
					boxString = boxString + "\n" + ">>" + textFieldString;					
				}
				
				//Here we process how the entered text actually is processed.
				if((textFieldString == "Exit") || (textFieldString == "exit"))
				{
					GUI.FocusControl(string.Empty);
					GUI.UnfocusWindow();
					isToggled = false;
				}
				else if((textFieldString == "Help") || (textFieldString == "help"))
				{
					boxString += "\n" +"Press Alt + F4 to show the instructions menu!";
				}
				
				
				//Erases the entered text
				textFieldString = string.Empty;
			}
			
			
			
			if(Event.current.keyCode == KeyCode.Escape)
			{
				GUI.FocusControl(string.Empty);
				GUI.UnfocusWindow();
				isToggled = false;
			}
		}
		
	}
}
