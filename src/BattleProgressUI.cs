using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Builds and updates the row of encounter nodes, their chests and the adventurer marker.
/// </summary>
public class BattleProgressUI : MonoSingleton<BattleProgressUI>
{
    [Header("Linked Assets")]
    public GameObject NodePrefab;
    public GameObject ChestPrefab;

    private Image AdventurerIcon;
    private RectTransform ProgressNodeHolder;

    private void Start()
    {
        AdventurerIcon = transform.Find("AdventurerIcon").GetComponent<Image>();
        ProgressNodeHolder = transform.Find("ProgressNodeHolder").GetComponent<RectTransform>();
        AdventurerIcon.gameObject.SetActive(false);
        HideUI();
    }

    /// <summary>
    /// Reuses existing nodes, adding or removing children so there is exactly one per encounter.
    /// </summary>
    public void InitializeForAdventurer(Sprite adventurerSprite, int startAt, List<Encounter> encounters)
    {
        // Needs at least one encounter; the last one is the boss.
        int numEncounters = encounters.Count;

        if (NodePrefab == null)
        return;

        // Generate more nodes
        while (ProgressNodeHolder.childCount < numEncounters) {
            Instantiate(NodePrefab, ProgressNodeHolder);
        }
        // Clean up extra nodes
        while (numEncounters < ProgressNodeHolder.childCount) {
            Transform extraNode = ProgressNodeHolder.GetChild(numEncounters);
            // The marker may stand under this node; it returns to this object so it is not
            // destroyed with it.
            AdventurerIcon.transform.SetParent(transform, false);
            // Detaching first keeps childCount accurate this frame, since Destroy is deferred and
            // the loop would not end otherwise.
            extraNode.SetParent(null);
            Destroy(extraNode.gameObject);
        }

        for(int i=0; i<numEncounters; i++) {
            BattleProgressNode node = ProgressNodeHolder.GetChild(i).GetComponent<BattleProgressNode>();
            node.name = $"Node {i}";
            node.IsCompleted = i<startAt;
            node.IsMilestone = encounters[i].IsMilestone;
            // Set the last elem to a boss; a reused node that was the last one is one no more
            node.IsBoss = i == numEncounters-1;

            // A chest is created once per node and kept when the node is reused, unless the node
            // no longer takes one or its chest was opened on a node that is not completed now.
            if (node.ChestReference != null && (!node.IsMilestone || node.IsBoss || (node.ChestReference.IsOpened && !node.IsCompleted))) {
                Destroy(node.ChestReference.gameObject);
                node.ChestReference = null;
            }
            if (node.IsMilestone && !node.IsBoss && node.ChestReference == null) {
                // Create the chest
                RectTransform chestRT = Instantiate(ChestPrefab, node.transform).GetComponent<RectTransform>();
                chestRT.anchoredPosition = new Vector3(-1.5f,-23f);
                node.ChestReference = chestRT.GetComponent<ChestUI>();
            }
        }

        if (AdventurerIcon != null) {
            AdventurerIcon.sprite = adventurerSprite;
            // The marker stays hidden until the first encounter number arrives.
            AdventurerIcon.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Marks every node before encNumber as done and opens their chests; encNumber must be a valid
    /// child index.
    /// </summary>
    public void UpdateEncountedNumber(int encNumber)
    {
        AdventurerIcon.gameObject.SetActive(true);
        // Update the completed status for each
        for(int i=0; i<ProgressNodeHolder.childCount; i++) {
            BattleProgressNode node = ProgressNodeHolder.GetChild(i).GetComponent<BattleProgressNode>();
            node.IsCompleted = i<encNumber;

            // Open the chest if the encountered node has an associated chest
            if (node.ChestReference != null && node.IsCompleted) {
                node.ChestReference.OpenChest();
            }
        }

        // Move the adventurer icon to that encounter's node
        Transform currentNode = ProgressNodeHolder.GetChild(encNumber);
        // Reparenting without keeping world position lets the local offset below place it relative
        // to the node.
        AdventurerIcon.transform.SetParent(currentNode, false);
        
        AdventurerIcon.transform.localPosition = new Vector3(currentNode.GetComponent<BattleProgressNode>().IsBoss ? 0 : -1.5f,20f);
    }

    private void SetVisibility(bool newState) {
        if (ProgressNodeHolder != null)
        ProgressNodeHolder.gameObject.SetActive(newState);
        if (AdventurerIcon != null) {
            AdventurerIcon.gameObject.SetActive(newState);
            if (newState) {
                // On show the marker returns to this object so it is not left under a node about
                // to be destroyed.
                AdventurerIcon.transform.SetParent(transform, false);
                AdventurerIcon.transform.position = new Vector3(-64,0);
            }
        }
        
    }

    public void ShowUI()
    {
        SetVisibility(true);
    }

    public void HideUI()
    {
        SetVisibility(false);
    }
}
