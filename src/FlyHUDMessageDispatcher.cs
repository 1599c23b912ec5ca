/*
 * Shows short floating HUD messages from a fixed pool of message objects that are created under
 * this transform on first use. Messages take pool slots in turn, so once every slot has been used,
 * the oldest slot is restarted with the new text.
 */
using UnityEngine;

public class FlyHUDMessageDispatcher : MonoBehaviour {

    public GameObject FlyMessagePrefab;

    public int MAX_MESSAGE_COUNT = 10;
    FlyMessage[] componentsFlyingMessages;

    public float randomOffset = 40f;
    int indexer = 0;
    bool started = false;
    public void InitMe()
    {
        started = true;
        BornMessagesObjects();
    }

    void BornMessagesObjects()
    {
        componentsFlyingMessages = new FlyMessage[MAX_MESSAGE_COUNT];
        for (int i = 0; i < MAX_MESSAGE_COUNT; i++)
        {
            GameObject flyingMessage = Instantiate<GameObject>(FlyMessagePrefab, transform);
            componentsFlyingMessages[i] = flyingMessage.GetComponent<FlyMessage>();
            componentsFlyingMessages[i].Init();
        }
    }

    public virtual void Message(string _msg, Color _color)
    {
        if (!started) InitMe();
        // Each message starts at a random horizontal offset between minus and plus randomOffset,
        // which is anywhere from -40 to 40 with the default.
        componentsFlyingMessages[indexer].GetComponent<RectTransform>().anchoredPosition = new Vector2(RandomOffset(), 0);
        componentsFlyingMessages[indexer].StartShow(_msg, _color);
        if (++indexer >= MAX_MESSAGE_COUNT) indexer = 0;
    }

    float RandomOffset()
    {
        return Random.Range(-randomOffset, randomOffset);
    }

    /// <summary>
    /// Close and Clear walk the pool, so they expect InitMe or Message to have run first.
    /// </summary>
    public void Close()
    { 
        for (int i=0;i< MAX_MESSAGE_COUNT; i++)
        {
            componentsFlyingMessages[i].Close();
        }
    }

    public virtual void Clear()
    {
        for (int i = 0; i < MAX_MESSAGE_COUNT; i++)
        {
            componentsFlyingMessages[i].ForceHide();
        }
    }
}
