/*
 * Shows timed, localized subtitles over a strip at the bottom of the screen with an optional skip
 * button, then sends "Done" to its PlayMakerFSM. InitSub fills a table that maps string ids to
 * start and end times for the chosen _id. AddSubtitles runs every half second: it advances its own
 * clock by 0.5 and swaps the shared _subtitles text when the clock hits a start or end time. OnGUI
 * only draws that text. Skip moves the clock to the end of the current line. The HUD camera is off
 * while this runs and is turned back on in END.
 */
using UnityEngine;
using System.Collections.Generic;

public class DialogManager : MonoBehaviour 
{
	public Texture2D CursorTexture;
	public Texture2D BackgroundTexture;
	
	public bool ShowSkip = true;
	
	private string _titleSkip;
	private Vector2 _skipBtnPos = Vector2.zero;
	private float _skipBtnWidth;
	
	private GUIStyle _style = new GUIStyle();
	
	private string 							_subtitles = string.Empty;
	private bool 							_finish;
	
	public Font _font;
	
	private float _time;
	private float _endTime;
	
	public int _strLength;
	
	public int _id;
	
	private Dictionary<int, VideoPlayer.SubInfo> 	_subtitlesList;
	
	private Vector2 _screenRes = Vector2.zero;
	
	private void Start()
	{
		_style.alignment = TextAnchor.MiddleCenter;
		_style.normal.textColor = Color.white;
		_style.font = _font;
		_style.fontSize = 24;
		
		
		// The button width is estimated at 18 px per character of the skip title and placed 20 px
		// from the right and 40 px from the bottom. For example, 4 characters gives a width of 72
		// at x = Screen.width - 92.
		_titleSkip = Services.Localizator.GetString(365);
		
		_skipBtnPos.x = Screen.width;
		_skipBtnPos.y = Screen.height;
		
		_skipBtnWidth = _titleSkip.Length * 18;
		
		_skipBtnPos.x = Screen.width - 20 - _skipBtnWidth;
		_skipBtnPos.y = Screen.height - 40;
		
		InitSub(_id);
		
		Services.HUDCamera.enabled = false;
		
		// The first tick is at time 0. Every time in the table is a multiple of 0.5, and adding
		// 0.5 is exact in float, so the equality tests in AddSubtitles can match.
		InvokeRepeating("AddSubtitles",0,0.5f);
    }
	
	private void Update()
	{	
	}
	
	private void OnGUI() 
	{
		if(_finish)
			return;
		
		float width = Screen.width;
		float height = Screen.height;
		
		if(_screenRes.x != width || _screenRes.y != height)
		{
			_skipBtnPos.x = width - 20 - _skipBtnWidth;
			_skipBtnPos.y = height - 40;
		}
		
		// The strip is the bottom 120 px. The label below starts 20 px higher so the text sits
		// over it.
		GUI.DrawTexture(new Rect(0,Screen.height-120,Screen.width,120),BackgroundTexture);
		
		if(ShowSkip)
		{
			if(GUI.Button(new Rect(_skipBtnPos.x, _skipBtnPos.y, _skipBtnWidth, 30), _titleSkip))
			{
				Skip();
			}
		}

		GUI.Label(new Rect(0,Screen.height-140,Screen.width,150),_subtitles,_style);
	}
	
	
	private void AddSubtitles()
	{
		// END acts only the first time. Later ticks still run and advance the clock.
		if(_time>= _endTime) 
	 	{
			END();
		}

		foreach(KeyValuePair<int,VideoPlayer.SubInfo> entry in _subtitlesList)
		{
			string subtitles = Services.Localizator.GetString(entry.Key);
			// A line appears when the clock equals its Start and clears at its End. For example,
			// id 1 clears at 15.5 and shows the next line at 16.0.
			if(_time == entry.Value.Start)
		 	{
				// A positive _strLength word-wraps the text; zero or less shows it unchanged.
				if(_strLength > 0)
		   		{
					_subtitles = StringUtil.WordWrap(subtitles, _strLength);
		   		}
				else
				{
					_subtitles = subtitles;
				}
		  	}
		  	else if(_time == entry.Value.End)
		  	{
				_subtitles = string.Empty;		
			}
		}
	 _time += 0.5f;	
	}
	
	
	private void InitSub(int id)
	{
		_subtitlesList = new Dictionary<int,VideoPlayer.SubInfo>();
		// Each id gets a fixed set of lines, and _endTime is usually 0.5 after the last End. An id
		// not listed leaves the table empty and _endTime at 0, so the first tick ends the dialog.
		if(id == 1)
		{
			_subtitlesList.Add(401, new VideoPlayer.SubInfo(0.5f, 15.5f));
			_subtitlesList.Add(402, new VideoPlayer.SubInfo(16.0f, 25.5f));
			_endTime  = 26;
		}
		else if(id == 2)
		{
			_subtitlesList.Add(408, new VideoPlayer.SubInfo(0.5f, 10.5f));
			_subtitlesList.Add(409, new VideoPlayer.SubInfo(11.0f, 20.5f));
			_endTime  = 21;
		}
		else if(id == 3)
		{
			_subtitlesList.Add(419, new VideoPlayer.SubInfo(0.5f, 10.5f));
			_subtitlesList.Add(421, new VideoPlayer.SubInfo(11.0f, 20.5f));
			_endTime  = 21;
		}
		else if(id == 4)
		{
			_subtitlesList.Add(423, new VideoPlayer.SubInfo(0.5f, 15.5f));
			_subtitlesList.Add(424, new VideoPlayer.SubInfo(16.0f, 21.0f));
			_subtitlesList.Add(425, new VideoPlayer.SubInfo(21.5f, 36.5f));
			_endTime  = 37;
		}
		else if(id == 5)
		{
			_subtitlesList.Add(428, new VideoPlayer.SubInfo(0.5f, 10.5f));
			_subtitlesList.Add(429, new VideoPlayer.SubInfo(11.0f, 20.5f));
			_endTime  = 21;
		}
		else if(id == 6)
		{
			_subtitlesList.Add(433, new VideoPlayer.SubInfo(0.5f, 5.5f));
			_subtitlesList.Add(434, new VideoPlayer.SubInfo(6f, 16.5f));
			_endTime  = 17;
		}
		else if(id == 7)
		{
			_subtitlesList.Add(435, new VideoPlayer.SubInfo(0.5f, 10.5f));
			_endTime  = 11;
		}
		else if(id == 8)
		{
			_subtitlesList.Add(436, new VideoPlayer.SubInfo(0.5f, 10.5f));
			_subtitlesList.Add(437, new VideoPlayer.SubInfo(11f, 21f));
			_subtitlesList.Add(438, new VideoPlayer.SubInfo(21.5f, 31.5f));
			_endTime  = 32;
		}
		else if(id == 9)
		{
			_subtitlesList.Add(441, new VideoPlayer.SubInfo(0.5f, 10.5f));
			_endTime  = 11;
		}
		else if(id == 17)
		{
			_subtitlesList.Add(442, new VideoPlayer.SubInfo(0.5f, 5.5f));
			_subtitlesList.Add(443, new VideoPlayer.SubInfo(6f, 16f));
			_endTime  = 16;
		}
		else if(id == 10)
		{
			_subtitlesList.Add(446, new VideoPlayer.SubInfo(0.5f, 10.5f));
			_subtitlesList.Add(447, new VideoPlayer.SubInfo(11f, 26));
			_subtitlesList.Add(448, new VideoPlayer.SubInfo(26.5f, 36.5f));
			_endTime  = 37;
		}
		else if(id == 11)
		{
			_subtitlesList.Add(451, new VideoPlayer.SubInfo(0.5f, 15.5f));
			_endTime  = 16;
		}
		else if(id == 12)
		{
			_subtitlesList.Add(452, new VideoPlayer.SubInfo(0.5f, 5.5f));
			_subtitlesList.Add(453, new VideoPlayer.SubInfo(6f, 16f));
			_subtitlesList.Add(454, new VideoPlayer.SubInfo(16.5f, 21.5f));
			_endTime  = 22;
		}
		else if(id == 13)
		{
			_subtitlesList.Add(457, new VideoPlayer.SubInfo(0.5f, 10.5f));
			_subtitlesList.Add(458, new VideoPlayer.SubInfo(11f, 21f));
			_subtitlesList.Add(459, new VideoPlayer.SubInfo(21.5f, 31.5f));
			_endTime  = 32;
		}
		else if(id == 14)
		{
			_subtitlesList.Add(462, new VideoPlayer.SubInfo(0.5f, 10.5f));
			_subtitlesList.Add(463, new VideoPlayer.SubInfo(11f, 21f));
			_subtitlesList.Add(464, new VideoPlayer.SubInfo(21.5f, 31.5f));
			_subtitlesList.Add(465, new VideoPlayer.SubInfo(32f, 42.5f));
			_endTime  = 43;
		}
		else if(id == 15)
		{
			_subtitlesList.Add(467, new VideoPlayer.SubInfo(0.5f, 10.5f));
			_subtitlesList.Add(468, new VideoPlayer.SubInfo(11f, 21f));
			_endTime  = 21;
		}
		else if(id == 16)
		{
			_subtitlesList.Add(470, new VideoPlayer.SubInfo(0.5f, 10.5f));
			_endTime  = 11;
		}
	}

	private void Skip()
	{
		foreach(KeyValuePair<int,VideoPlayer.SubInfo> entry in _subtitlesList)
		{
			// Only the line whose range holds the clock is affected. For example, at 3.0 inside
			// 0.5 to 15.5 the clock becomes 15.5, so the next tick clears the text and then
			// reaches 16.0 for the next line. Between lines nothing changes.
			if(_time >= entry.Value.Start && _time <= entry.Value.End)
			{
				_time = entry.Value.End;
			}
		}
	}
	
	/// <summary>
	/// The _finish guard runs this only once. It restores the HUD camera and the arrow cursor, then
	/// fires "Done".
	/// </summary>
	private void END()
	{
		if( !_finish )
		{
			_finish = true;
			
			Services.HUDCamera.enabled = true;

			Services.Cursor.Icon = CursorIcon.Arrow;
			
			PlayMakerFSM fsm = gameObject.GetComponent<PlayMakerFSM>();
			fsm.Fsm.Event("Done");
		}
	}
}
