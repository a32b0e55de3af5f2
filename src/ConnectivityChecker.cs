/*
 * Checks internet reachability by sending a web request from a coroutine and storing the outcome
 * in a static flag that other scripts read through getConnectionStatus. Update starts a periodic
 * check every 30 seconds and shows or hides a connection panel each frame to match the flag. A
 * manual check, started by the retry button or by another script, moves manualCheckStatus from 1
 * to 2 when it finishes, so a caller polling that field knows when the result is ready.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class ConnectivityChecker : MonoBehaviour
{
    /// <summary>
    /// Update sets this before starting a periodic check and the coroutine clears it at the end, so
    /// Update won't start another periodic request while one is still pending.
    /// </summary>
    private bool checkingConnectivity = false;

    /// <summary>
    /// Starts at the 30-second threshold, so the first Update runs a check at once instead of
    /// waiting a full interval.
    /// </summary>
    private float timer = 30.0f;

    /// <summary>
    /// Static, so every script reading getConnectionStatus sees one shared result: 1 means
    /// connected, 0 not. It starts at 1, so the panel stays hidden until a check fails.
    /// </summary>
    private static int connectedToInternet = 1;

    /// <summary>
    /// 0 is idle, 1 means a manual check is running and 2 means it finished. Callers such as
    /// ShopManager read 2 and reset it to 0 themselves.
    /// </summary>
    public int manualCheckStatus;

    private Button retryButton;

    private GameObject connectionPanel;

    void Start()
    {
        retryButton = GameObject.Find("RetryConnection").GetComponent<Button>();
        retryButton.onClick.AddListener(() => checkConnectionManually());

        connectionPanel = GameObject.Find("ConnectionPanel");
        connectionPanel.SetActive(false);
    }

    IEnumerator checkInternetConnection(Action<bool> action) {
        WWW www = new WWW("http://google.com");
        // Suspends the coroutine until the request completes; any non-null error counts as no
        // connection.
        yield return www;
        if(www.error != null) {
            action(false);
        } else {
            action(true);
        }
        checkingConnectivity = false;
    }

    public void checkConnectionManually()
    {
        // Stays disabled until the callback runs, so repeated taps don't stack manual checks.
        retryButton.interactable = false;

        manualCheckStatus = 1;

        StartCoroutine(checkInternetConnection((isConnected) => {
            if (isConnected)
            {
                Debug.Log("ConnectivityChecker: Internet connection available!");
                connectedToInternet = 1;
            }

            else
            {
                Debug.Log("ConnectivityChecker: No internet connection available!");
                connectedToInternet = 0;
            }

            retryButton.interactable = true;

            manualCheckStatus = 2;
        }));
    }

    public static int getConnectionStatus()
    {
        return connectedToInternet;
    }

    void Update()
    {
        timer += Time.deltaTime;
        // Example: at 60 fps deltaTime is about 0.0167, so the timer reaches 30 after roughly 1800
        // frames and then restarts from 0.
        if (timer >= 30.0f) {
            timer = 0;
            if (!checkingConnectivity) {
                checkingConnectivity = true;
                StartCoroutine(checkInternetConnection((isConnected) => {
                    if (isConnected)
                    {
                        Debug.Log("ConnectivityChecker: Internet connection available!");
                        connectedToInternet = 1;
                    }

                    else
                    {
                        Debug.Log("ConnectivityChecker: No internet connection available!");
                        connectedToInternet = 0;
                    }
                }));
            }
        }

        // Runs every frame, so the panel also follows results that came from manual checks.
        if (connectedToInternet == 1)
        {
            connectionPanel.SetActive(false);
        }

        else
        {
            connectionPanel.SetActive(true);
        }
    }
}
