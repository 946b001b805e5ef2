/*
 * Switches between scene panels by PanelType. Awake gathers every active PanelTransition into
 * panels and activates them; one frame later Start fills the lookup and hides those flagged
 * hideOnAwake. ShowPanel either hides every showing panel and shows the requested one after the
 * longest hide, or shows it at once over the others. ToDescriptionString turns a PanelType's
 * Description attribute into the state name ShowPanel tracks.
 */
using UnityEngine;
using System.Collections;
using System.ComponentModel;
using System;
using System.Collections.Generic;
using System.Linq;

public static class MyEnumExtensions
{
    public static string ToDescriptionString(this PanelType val)
    {
        DescriptionAttribute[] attributes = (DescriptionAttribute[])val.GetType().GetField(val.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
        // Gives null when the value has no Description attribute; ShowPanel then skips tracking.
        return attributes.Length > 0 ? attributes[0].Description : null;
    }
}

public class PanelManager : MonoBehaviour {

	public static PanelManager instance; 

	public List<PanelTransition> panels;

	[HideInInspector]
	public bool inTransition;

	private Dictionary<PanelType, PanelTransition> panelDictionary = new Dictionary<PanelType, PanelTransition>();

	void Awake() {
		instance = this;

		// FindObjectsOfType returns only active objects. Panels missing from the list must
		// therefore be active or added in the inspector.
		PanelTransition[] sceneTransitions = FindObjectsOfType (typeof(PanelTransition)) as PanelTransition[];
		foreach (PanelTransition transition in sceneTransitions) {
			if(!panels.Contains(transition))
				panels.Add(transition);
		}
		

		foreach (PanelTransition transition in panels) {
			transition.gameObject.SetActive(true);
		}

	}

    IEnumerator Start() {

		// Waiting a frame lets each PanelTransition.Start first set isShowing from its active
		// state.
		yield return null;


		foreach(PanelTransition transition in panels) {

			// Dictionary.Add throws if two panels share a panelType.
			panelDictionary.Add(transition.panelType, transition);

			if(transition.hideOnAwake) {
				transition.gameObject.SetActive(false);
				transition.isShowing = false;
			}
		}
	}



	public void ShowPanel(PanelType panelType, bool hideAllFirst = true, System.Action onShown = null) {

		string stateName = panelType.ToDescriptionString ();
		if(stateName != null)
			ADBMobileHelper.TrackState (stateName);

		if(!panelDictionary.ContainsKey(panelType)) {
			Debug.LogError("Panel of type " + panelType +" has not been added to scene!");
			return;
		}

		if(hideAllFirst) {
			inTransition = true;
			// The wait is the longest hide duration, or 0 when nothing was showing or no panel has
			// tweens.
			float wait = HideAllPanels();
			StartCoroutine(ShowAfterClear(panelType, wait, onShown));
		} else {
			panelDictionary[panelType].Show(onShown);
		}


	}

	IEnumerator ShowAfterClear(PanelType panelType, float wait, System.Action onShown = null) {
	
		yield return new WaitForSeconds(wait);
		// A panel without tweens does not clear the flag that ShowPanel set.
		inTransition = false;
		panelDictionary[panelType].Show(onShown);
	}

	public float HideAllPanels() {

		float delay = 0;

		foreach(KeyValuePair<PanelType, PanelTransition> pair in panelDictionary) {
			if(pair.Value.isShowing) {
				float hideDuration = pair.Value.Hide();
				if(delay < hideDuration)
					delay = hideDuration;
			}
		}

		return delay;
	}
}
