/*
 * Keeps this object's renderers drawn just behind a chosen UI widget. Each late update, it sets
 * every material's render queue to one below that widget's draw call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UISortBehavior : MonoBehaviour
{
    public UIWidget widgetInFrontOfMe;
    
    [NonSerialized]
    private List<Renderer> m_renderers = new List<Renderer>();
    void Awake()
    {
        m_renderers.AddRange(GetComponentsInChildren<Renderer>());
        // The null check in LateUpdate covers objects that have no Renderer of their own.
        m_renderers.Add(GetComponent<Renderer>());
    }
	
	void LateUpdate()
    {
        if(widgetInFrontOfMe != null && widgetInFrontOfMe.drawCall != null) {
            // For example, a draw call queue of 3001 gives 3000, so these materials are drawn
            // before the widget and appear behind it.
            int drawCallRQ = widgetInFrontOfMe.drawCall.renderQueue - 1;
            foreach(Renderer r in m_renderers) {
                if(r != null) {
                    foreach(Material m in r.materials ){
                        m.renderQueue = drawCallRQ;
                    }
                }
            }
        }
    }
}
