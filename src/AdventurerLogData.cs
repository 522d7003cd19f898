using UnityEngine;

// =============
// Log Data
// =============
[System.Serializable]
public class AdventurerLogData
{
    
}
