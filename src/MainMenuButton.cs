/*
 * A main menu button that leads to another screen. A click marks that a menu button was clicked
 * (buttonClicked, cleared when the menu is shown again), fades the screen out, and then sends the
 * state event named by stateEvent (full or short type name) through the dispatcher and fades back
 * in. Further clicks are ignored until the menu is shown again.
 */
using System;
using UnityEngine;
using Utils;

public class MainMenuButton : Utils.Button, ICommunicant
{
    public static bool buttonClicked;

    [WeakResource(typeof(IStateEvent))]
    [SerializeField]
    private string stateEvent;

    private IEventDispatcher eventDispatcher;
    private Fade fade;

    private void OnEnable()
    {
        buttonClicked = false;
    }

    public void RegisterEventDispatcher(IEventDispatcher eventDispatcher)
    {
        this.eventDispatcher = eventDispatcher;
    }

    protected override void OnClick()
    {
        if (!buttonClicked)
        {
            buttonClicked = true;
            fade = new Fade();
            fade.Start(1, 1, true);
            fade.onFadeCompleteEvent += SendStateEvent;
        }
    }

    private void SendStateEvent()
    {
        fade.onFadeCompleteEvent -= SendStateEvent;
        fade.Start(0, 1, true);
        fade.onFadeCompleteEvent += DisposeFadeEvent;
        eventDispatcher.Invoke((IEvent)Activator.CreateInstance(FindEventType()));
    }

    private void DisposeFadeEvent()
    {
        fade.Dispose();
    }

    private Type FindEventType()
    {
        foreach (Type type in GetType().Assembly.GetTypes())
        {
            if (type.FullName == stateEvent || type.Name == stateEvent)
            {
                return type;
            }
        }
        return null;
    }
}
