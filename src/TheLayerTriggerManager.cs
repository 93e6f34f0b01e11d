/*
 * Moves an object to a fixed depth one second after it starts, chosen by its eLayerTrigger. The
 * nine categories map to z values 2 through 10 in enum order: Ui gets 2, Evil gets 8, Hero_Sensor
 * gets 10. The two sensor categories wait another 0.1 seconds first, so they settle after objects
 * placed in the same frame. Only z changes; x and y keep whatever they are at that moment.
 */
using UnityEngine;
using System.Collections;

public class TheLayerTriggerManager : MonoBehaviour 
{
	public enum LAYER_TRIGGER
	{
		Ui = 0,
		Building,
		Tower,
		Hero,
		Path,
		Background,
		Evil,
		Tower_Sensor,
		Hero_Sensor,
	}
	public TheLayerTriggerManager.LAYER_TRIGGER eLayerTrigger;
	void Start ()
	{
		StartCoroutine(SetLayer());
	}
	
	IEnumerator SetLayer()
	{
		yield return new WaitForSeconds(1);
		switch (eLayerTrigger) {
		case TheLayerTriggerManager.LAYER_TRIGGER.Ui:
			transform.position = new Vector3(transform.position.x,transform.position.y,2);
			break;
		case TheLayerTriggerManager.LAYER_TRIGGER.Building:
			transform.position = new Vector3(transform.position.x,transform.position.y,3);
			break;
		case TheLayerTriggerManager.LAYER_TRIGGER.Tower:
			transform.position = new Vector3(transform.position.x,transform.position.y,4);
			break;
		case TheLayerTriggerManager.LAYER_TRIGGER.Hero:
			transform.position = new Vector3(transform.position.x,transform.position.y,5);
			break;
		case TheLayerTriggerManager.LAYER_TRIGGER.Path:
			transform.position = new Vector3(transform.position.x,transform.position.y,6);
			break;
		case TheLayerTriggerManager.LAYER_TRIGGER.Background:
			transform.position = new Vector3(transform.position.x,transform.position.y,7);
			break;
		case TheLayerTriggerManager.LAYER_TRIGGER.Evil:
			transform.position = new Vector3(transform.position.x,transform.position.y,8);
			break;
		case TheLayerTriggerManager.LAYER_TRIGGER.Tower_Sensor:
			// This extra wait is also what delays the sensor until other objects that started in
			// the same frame have already moved.
			yield return new WaitForSeconds(0.1F);
			transform.position = new Vector3(transform.position.x,transform.position.y,9);
			break;
		case TheLayerTriggerManager.LAYER_TRIGGER.Hero_Sensor:
			yield return new WaitForSeconds(0.1F);
			// Unlike every other case, this uses localPosition, so the z of 10 is relative to the
			// parent rather than to the world.
			transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y,10);
			break;
		}
	}
}
