/*
 * Asset listing all gain card definitions; GetGainCardByID returns the first one with a matching
 * id, or null.
 */
using UnityEngine;

[CreateAssetMenu]
public class GainCardsManager : ScriptableObject {
	
	public GainCardDefinition[] gainCards; 


	public GainCardDefinition GetGainCardByID(int id)
	{
		foreach(GainCardDefinition def in gainCards)
		{
			if(def.id == id)
			{
				return def;
			}
		}
		
		return null;
	}


}
