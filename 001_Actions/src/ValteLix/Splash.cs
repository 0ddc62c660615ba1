/*
 * Shows splash images in turn on a game object driven by a PlayMaker FSM. Init reads every file in
 * Resources/Splashes under the data path and keeps those that load as images. Each NextSlash call
 * puts the next image on the FSM's SplashGO object with a new material and quad mesh and sends
 * LeverOn. Once all images are shown, it sends LeverOff. Awake must run before NextSlash.
 */
using UnityEngine;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using System.IO;
using System;

namespace ValteLix
{
	public class Splash : MonoBehaviour
	{
		private PlayMakerFSM _fsm;
		private FsmGameObject _fsmGO;
		private List<Texture2D> _splashes = new List<Texture2D>();
		/// <summary>
		/// Gets every file path, image or not, so its indices need not match those of _splashes.
		/// </summary>
		private List<string> _splashesURL = new List<string>();
		/// <summary>
		/// Index of the next splash to show. It only grows.
		/// </summary>
		private int _counter = 0;

		public void Awake()
		{
			_fsm = GetComponent<PlayMakerFSM>();
			// SplashGO is an FSM variable, so the FSM decides which object shows the splash.
			_fsmGO = _fsm.FsmVariables.FindFsmGameObject("SplashGO");
		}

		/// <summary>
		/// Loads every image in Resources/Splashes as a texture, skipping files that are not images;
		/// if the folder is missing, it shows no splashes.
		/// </summary>
		public void Init()
		{
			string[] fileEntries;
			
			try
			{
				fileEntries = Directory.GetFiles(Application.dataPath + "/Resources/Splashes");
			}
			catch (Exception)
			{
				return;
			}
			
			for (int x = 0; x < fileEntries.Length; x++)
			{
				_splashesURL.Add(fileEntries[x]);
				
				// When LoadImage succeeds, it replaces this starting size with the image's own
				// size.
				Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.ARGB32, false);
				
				byte[] imageData = File.ReadAllBytes(fileEntries[x]);
				
				// A file that is not an image (such as the editor's .meta files) fails to load.
				if (tex.LoadImage(imageData))
					_splashes.Add(tex);
			}
		}

		public void NextSlash()
		{
			if (_counter < _splashes.Count)
			{
				// Each call makes a new material and a new mesh.
				Material mat = new Material(Shader.Find("ex2D/Alpha Blended"));
				mat.mainTexture = _splashes[_counter];
                
				_fsmGO.Value.renderer.material = mat;

				Mesh mesh = new Mesh();

				_fsmGO.Value.GetComponent<MeshFilter>().mesh = mesh;
                
				// The quad spans twice the texture size on each axis and is centred on the origin
				// at z 0.01, so a 1024x768 image gives corners at plus or minus 1024 and 768.
				mesh.vertices = new Vector3[] {
					new Vector3(-_splashes[_counter].width, -_splashes[_counter].height, 0.01f),
					new Vector3(-_splashes[_counter].width, _splashes[_counter].height, 0.01f),
					new Vector3(_splashes[_counter].width, _splashes[_counter].height, 0.01f),
					new Vector3(_splashes[_counter].width, -_splashes[_counter].height, 0.01f)
				};
				// The UV corners follow the vertex order (bottom-left, top-left, top-right,
				// bottom-right), so the whole texture maps once.
				mesh.uv = new Vector2[] {
					new Vector2 (0, 0),
					new Vector2 (0, 1),
					new Vector2(1, 1),
					new Vector2 (1, 0)
				};
				// Two triangles, 0-1-2 and 0-2-3, cover the quad and share the 0 to 2 diagonal.
				mesh.triangles = new int[] { 0, 1, 2, 0, 2, 3 };
				
				mesh.RecalculateNormals();

				_counter++;
				
				// LeverOn tells the FSM a splash is up, and LeverOff tells it none are left.
				_fsm.Fsm.Event("LeverOn");
			}
			else
			{
				_fsm.Fsm.Event("LeverOff");
			}
		}
	}
}
