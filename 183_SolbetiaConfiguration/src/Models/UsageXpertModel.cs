/*
 * Maps two checkboxes to the usage tracker's three-state participation setting: Off, Expose or
 * Anonymous. Save converts the pair to one state and hands it to the tracker. Load reads the state
 * back, together with whether it is forced.
 */
using JalreTix.Analytics;
using static JalreTix.Consts;

namespace Solbetia.Configuration.Models
{
    public class UsageXpertModel
    {
        bool participateImprovementProgram;
        public bool ParticipateImprovementProgram
        {
            get { return participateImprovementProgram; }
            // Clearing participation also clears the anonymous choice.
            set
            {
                participateImprovementProgram = value;
                if (!participateImprovementProgram)
                {
                    SendDataAnonimously = false;
                }
            }
        }

        public bool SendDataAnonimously { get; set; }
        public bool IsForce { get; set; }

        public UsageXpertModel()
        {
        }

        public bool Save()
        {
            var ut = UsageTracker.Instance as UsageTracker;
            if (ut == null) return false;
            // For example, participate true with anonymous false gives Expose, and participate
            // false gives Off whatever anonymous holds.
            var value = ParticipateImprovementProgram
                ? SendDataAnonimously
                    ? Analytics.ParticipationState.Anonymous
                    : Analytics.ParticipationState.Expose
                : Analytics.ParticipationState.Off;
            ut.SetParticipationState(value);
            return true;
        }

        public bool Load()
        {
            var ut = UsageTracker.Instance as UsageTracker;
            Analytics.ParticipationState state = new Analytics.ParticipationState();
            // If the instance is not a UsageTracker, the properties stay unchanged and Load still
            // returns true.
            if (ut != null)
            {
                bool isForced = false;
                ut.GetParticipationState(out state, out isForced);
                // Participation is assigned first because its setter may clear the anonymous flag,
                // which the next line then sets from the state.
                ParticipateImprovementProgram = state != Analytics.ParticipationState.Off;
                SendDataAnonimously = state == Analytics.ParticipationState.Anonymous;
                IsForce = isForced;
            }
            return true;
        }
    }
}
