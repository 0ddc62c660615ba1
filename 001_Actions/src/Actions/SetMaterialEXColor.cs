/*
 * Writes an FsmColor to the exSprite component on the target object, once on entering the state,
 * or on every update as well when everyFrame is set. Each pass does nothing if the color is None
 * or the target is missing. It logs an error and stops if the renderer or its material is absent.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace Actions
{
	[ActionCategory(ActionCategory.Material)]
	[Tooltip("Sets a named color value in a game object's material.")]
	public class SetMaterialEXColor : FsmStateAction
	{
		[RequiredField]
		[CheckForComponent(typeof(Renderer))]
		public FsmOwnerDefault gameObject;

		[RequiredField]
		public FsmColor color;

		public bool everyFrame;


		public override void Reset()
		{
			gameObject = null;
			color = Color.black;
			everyFrame = false;
		}

		public override void OnEnter()
		{
			DoSetMaterialColor();
			
			if (!everyFrame)
			{
				Finish();
			}
		}
		
		public override void OnUpdate()
		{
			DoSetMaterialColor();
		}

		private void DoSetMaterialColor()
		{
			if (color.IsNone) return;
			
			var go = Fsm.GetOwnerDefaultTarget(gameObject);
			if (go == null) return;
			
			if (go.renderer == null)
			{
				LogError("Missing Renderer!");
				return;
			}
			if (go.renderer.material == null)
			{
				LogError("Missing Material!");
				return;
			}

			exSprite sprite = go.GetComponent<exSprite>();
			sprite.color = color.Value;
		}
	}
}
