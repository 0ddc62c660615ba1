using UnityEngine;
using HutongGames.PlayMaker;

/// <summary>
/// A four-digit keypad. Green moves the cursor, yellow steps the digit, and red checks the code.
/// State is saved per level and object name.
/// </summary>
public class KeyPad : MonoBehaviour 
{
    /// <summary>
    /// currentKey needs four digits and fontParts needs four entries. UpdateVisual and Restore both
    /// index 0..3.
    /// </summary>
    public string currentKey = "1235";
    public string needKey = "1234";
    public int currentIdx = 0;
    public exSprite pointer;
    public exSpriteFont[] fontParts;
	// Use this for initialization
	void Start () 
    {
        Restore();
		UpdateVisual();
	}
	
    void Check()
    {
        if(currentKey == needKey)
        {
            Finish();   
        }
    }

    void Finish()
    {
        // Completion is signalled only through the global PlayMaker bool.
        FsmBool var = FsmVariables.GlobalVariables.GetFsmBool("dancing_hall_opened");
        var.Value = true; 
    }

	// Update is called once per frame
	void Update () 
    {
        if(Input.GetMouseButtonDown(0))
        {          
            
            GameObject gameObject = HitTest();
            if (gameObject != null)
            {
                if (gameObject.name == "red")
                    Check();
                else if (gameObject.name == "green")
                {
                    currentIdx++;
                    // The index wraps from 3 back to 0.
                    currentIdx %= 4;
                    UpdateVisual();
					Store();
                }
                else if (gameObject.name == "yellow")
                {
                    int num = int.Parse(currentKey[currentIdx].ToString());
                    num++;
                    num %= 10;
                    // Digits cycle 1 to 9 and then back to 1, so pressing yellow never produces 0.
                    if (num == 0) num++;
                    string s = num.ToString();
                    currentKey = currentKey.Substring(0, currentIdx) + s + currentKey.Substring(currentIdx + 1);
                    UpdateVisual();
					Store();
                }
            }
        }
	}

    GameObject HitTest()
    {
        Vector3 vec = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // The ray starts at z = -100 and points along +z. Only colliders whose parent is this
        // keypad count.
        vec.z = -100f;
        Vector3 dir = new Vector3(0f, 0f, 200f);
        RaycastHit info;
        if (Physics.Raycast(vec, dir, out info))
        {
            if (info.collider.transform.parent == this.transform)
                return info.collider.gameObject;
        }
        return null;
    }

    void UpdateVisual()
    {
        for (int i = 0; i < 4; i++)
        {
            fontParts[i].text = currentKey[i].ToString();
            fontParts[i].Commit();
        }

        Vector3 vec = new Vector3(fontParts[currentIdx].transform.position.x,
            pointer.transform.position.y,
            pointer.transform.position.z);
        // The pointer slides to the selected digit over 0.3 s, keeping its own y and z.
        iTween.MoveTo(pointer.gameObject, iTween.Hash("time", 0.3f,
            "position", vec));
    }

	void Store()
	{
		// The key is "level.name.KeyPad". The value is the digits and then the index, for example
		// "1,2,3,5,0".
		string key = Services.SaveLoad.CurrentProfile.CurrentLevel + "." + this.name + ".KeyPad";
		string val = string.Empty;
		for(int i = 0; i < currentKey.Length; i++)
		{
			val += currentKey[i].ToString() + ",";	
		}
		val += currentIdx.ToString();
		Services.SaveLoad.CurrentProfile.Hash[key] = val;
	}
	
	void Restore()
	{
		string key = Services.SaveLoad.CurrentProfile.CurrentLevel + "." + this.name + ".KeyPad";
		object val = Services.SaveLoad.CurrentProfile.Hash[key];
        if(val != null)
        {
            // Restore expects exactly four digit fields followed by the index.
            string[] strs = ((string)val).Split(',');
            currentKey = string.Empty;
            for(int i = 0; i < 4; i++)
            {
                currentKey += strs[i];
            }
            currentIdx = int.Parse(strs[4]);
        }
	}
}
