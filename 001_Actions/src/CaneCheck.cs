using UnityEngine;
using System;

public class CaneCheck : MonoBehaviour

{	
	
	/// <summary>
	/// Levels numbered 3 and below are skipped; the comments below mark them as the start of the
	/// game.
	/// </summary>
	void OnLevelWasLoaded (int level) {
		
		//Если игрок не находится в начале игры-начальном меню.. мы проверяем параметры
		if( level > 3 )
		{
			//Если трость у игрока есть
			if( Convert.ToBoolean( ( Services.SaveLoad.CurrentProfile.Hash["isCaneTaken"])) )
			{
				//Включем компоненты, которые определяют ВИД ТРОСТИ, которая есть
				
				//Включаем все бокс коллайдеры
				BoxCollider[] boxColliders = gameObject.GetComponentsInChildren<BoxCollider>();
		    	// Colliders and sprites are only switched on here, never off, so the hidden state
		    	// must come from the scene setup.
		    	foreach (BoxCollider box in boxColliders)
				{
					box.enabled = true;
				}
		    	
				//Включаем все ex2D.exSprite компоненты
				exSprite[] exSprites = gameObject.GetComponentsInChildren<exSprite>();
				foreach (exSprite exSpr in exSprites)
				{
					exSpr.enabled= true;
				}
			}
		}
	}
}
