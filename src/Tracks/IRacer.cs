using System.Collections.Generic;
using GameSystems.Inputs.Interfaces;

namespace GameSystems.Tracks
{
    ///<summary>
    ///Interface for race data given by a race machine. Trips the lap counter when it hits the start finish line.
    ///Controllable through PauseTimer, UnpauseTimer, and should restart the timer fully when RestartTimer is called.
    ///</summary>
    public interface IRacer : IControllable
    {
        ///<summary>
        ///Should pause the timer when the user has control of the character (pausing the race when player is active)
        ///</summary>
        void PauseTimer();

        ///<summary>
        ///Unpauses the timer, allowing the user to control the race.
        ///</summary>
        void UnpauseTimer();

        ///<summary>
        ///Should be triggered when the player hit the start/finish line of a race.
        ///It should start initially, as well as count laps after doing so.
        ///</summary>
        void HitStartFinishLine();

        ///<summary>
        ///Gets integer representing what lap the player is on.
        ///If Hitting the start line, the first time should *not* update the current lap (as it is the starting lap of the race)
        ///</summary>
        int GetCurrentLap();

        ///<summary>
        ///Returns a list representing the difference between what the time on the clock was each time the player hit the start line, in order.
        ///To get the individual laps, so something like LapTimeList[n - 1] - LapTimeList[n - 2], where you should pay attention to that edge case with the start, and what counts as lap N.
        ///</summary>
        List<float> GetLapTimes();

        ///<summary>
        ///Gets the time it took to complete the most recent lap, if available. Returns float.
        ///</summary>
        float GetLapTime();

        ///<summary>
        /// The time currently shown on the clock.
        ///</summary>
        float GetRaceTime();

        ///<summary>
        /// Gets name of player assigned to this object.
        ///</summary>
        string GetName();
        
        


    }
}
