// Stand-ins for the smaller add-ons: Cinemachine's impulse source (no camera shakes here), the
// TalkingData analytics SDK (events go to the log), the tween player (nothing moves, so a tween ends
// at once) and SimpleJSON (its JSONNode over System.Text.Json).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineImpulseSource : MonoBehaviour
    {
        public void GenerateImpulse() { }
    }
}

public static class TalkingDataGA
{
    public static void OnEvent(string actionId, Dictionary<string, object> parameters) =>
        Debug.Log("TalkingData " + actionId + " " + string.Join(", ", (parameters ?? new Dictionary<string, object>()).Select(p => p.Key + "=" + p.Value)));
}

public static class TweenPlayer
{
    public static void PlayTween(GameObject go, Action onFinish) => onFinish?.Invoke();
    public static void PlayTweenBack(GameObject go, Action onFinish, Action onFinish2)
    {
        onFinish?.Invoke();
        onFinish2?.Invoke();
    }
}

namespace SimpleJSON
{
    /// <summary>A missing key or index gives an empty node, whose Value is "".</summary>
    public class JSONNode
    {
        readonly JsonNode m_aNode;
        internal JSONNode(JsonNode node) { m_aNode = node; }

        public int Count => m_aNode is JsonArray a ? a.Count : m_aNode is JsonObject o ? o.Count : 0;

        public string Value => m_aNode switch
        {
            null => "",
            JsonValue v => v.TryGetValue(out string s) ? s : v.ToJsonString(),
            _ => m_aNode.ToJsonString(),
        };

        public JSONNode this[int aIndex] => new JSONNode(
            aIndex < 0 || aIndex >= Count ? null : m_aNode is JsonArray a ? a[aIndex] : ((JsonObject)m_aNode).ElementAt(aIndex).Value);

        public JSONNode this[string aKey] => new JSONNode(m_aNode is JsonObject o && o.TryGetPropertyValue(aKey, out JsonNode v) ? v : null);

        /// <summary>A number, or a string holding one; 0 otherwise.</summary>
        public static implicit operator int(JSONNode aNode) => int.TryParse(aNode.Value, out int n) ? n : 0;
    }

    public static class JSON
    {
        public static JSONNode Parse(string aJSON) => new JSONNode(JsonNode.Parse(aJSON));
    }
}
