/*
 * One hatching slot; a null or empty eggId marks it free.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SlotData {
    public string eggId;
    public DateTime hatchEnd;
    public List<string> boosts = new List<string>();
}
