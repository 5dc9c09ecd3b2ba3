/*
 * EventArgs payloads for three kinds of notice: the outcome of a controller event attempted in a
 * given user state, a move from one user state to another along with its triggering event and
 * optional data, and a wrapped exception.
 */
using System;
using Xamarin.Forms;

using Plugin.Geolocator;
using PCLStorage;
using Plugin.Settings.Abstractions;
using Plugin.Settings;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

using ZenleNia;
using Newtonsoft.Json;

using static System.Net.WebUtility;
using System.Collections.Concurrent;


namespace ZenleNia
{
    public class ControllerResponseEvent : EventArgs
    {
        public UserStates       current;
        public ControllerEvents attempted;

        public string               ErrorMessage;
        public ControllerUiResponse Response;
        public string               Field;

        public ControllerResponseEvent()
        {
        }

        /// <summary>
        /// ErrorMessage is left null here and must be assigned separately, and field stays null
        /// when omitted.
        /// </summary>
        public ControllerResponseEvent(
            UserStates current,
            ControllerEvents ev,
            ControllerUiResponse resp,
            string field = null
        ) {
            this.current   = current;
            this.attempted = ev;
            this.Response  = resp;
            this.Field     = field;
        }
    }

    public class StateChangeEvent : EventArgs
    {
        public UserStates       newState;
        public UserStates       oldState;
        public ControllerEvents userEvent;
        /// <summary>
        /// Untyped payload, so handlers must cast it to whatever type the raiser stored.
        /// </summary>
        public object           data;

        public StateChangeEvent()
        {
        }
    }

    public class ExceptionEvent : EventArgs
    {
        public Exception Exception;

        public ExceptionEvent()
        {
        }
    }
}
