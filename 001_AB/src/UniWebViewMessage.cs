using System;
using System.Collections.Generic;
using UnityEngine;

public struct UniWebViewMessage
{
    public UniWebViewMessage(string rawMessage) : this()
    {
        this.rawMessage = rawMessage;
        string[] rawComponents = rawMessage.Split(new string[] { "://" }, StringSplitOptions.None);
        if (rawComponents.Length >= 2)
        {
            this.scheme = rawComponents[0];

            string left = string.Empty;
            for (int i = 1; i < rawComponents.Length; i++)
            {
                left += rawComponents[i];
            }
            string[] leftComponents = left.Split(new char[] { '?' });

            // The path is everything before the first '?', and only the segment between the first
            // and second '?' is read as the query.
            this.path = leftComponents[0];
            this.args = new Dictionary<string, string>();

            if (leftComponents.Length > 1)
            {
                string query = leftComponents[1];
                string[] keyValuePairs = query.Split(new char[] { '&' });
                foreach (string keyValuePair in keyValuePairs)
                {
                    string[] components = keyValuePair.Split(new char[] { '=' });
                    // Pairs without '=' are skipped, the value is only the text between the first
                    // and second '=', keys stay escaped, and a repeated key keeps its last value;
                    // for example "open?x=a%20b" gives args["x"] = "a b".
                    if (components.Length > 1)
                    {
                        this.args[components[0]] = WWW.UnEscapeURL(components[1]);
                    }
                }
            }
        }
        else
        {
            Debug.LogError("Bad url scheme. Can not be parsed to UniWebViewMessage: " + rawMessage);
        }
    }

    public string rawMessage { get; private set; }

    public string scheme { get; private set; }

    public string path { get; private set; }

    public Dictionary<string, string> args { get; private set; }
}
