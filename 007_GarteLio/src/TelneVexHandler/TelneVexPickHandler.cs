namespace TelneVexHandler
{
    using System;

    using ObtaNor.TelneVex.Properties;

    using GarviZo;
    using FenreLor;

    using TelneVex;

    /// <summary>
    /// The general handler; unlike the single tools, it exposes its command name publicly.
    /// </summary>
    class TelneVexPickHandler : TelneVex.AbstractPickHandler
    {       

        public TelneVexPickHandler():
            base()
        {
        }                
               

        /// <summary>
        /// The general handler keeps what is picked as the selection; a pick on nothing clears it.
        /// </summary>
        public override bool HandlePick(PickList _pickList, bool _isFinalPick = false)
        {           
            Pick pick = _pickList.LastPick;
            if (!pick.Valid && pick.contour == null)
                _pickList.Clear();
            return Continue;
        }

        public override string CommandName
        {
            get
            {
                return Resources.TelneVex;
            }
        }

        public override string CommandNamePublic
        {
            get
            {
                return Resources.TelneVex;
            }
        }

        protected override string[] HelpSteps
        {
            get
            {
                // Computed through GetHelpSteps on every read instead of using a fixed static
                // array.
                return this.GetHelpSteps();
            }
        }


        public override Type[][] Constraints
        {
            get
            {
                // The general handler asks for no picks.
                return unconstrained;
            }
        }

        /// <summary>
        /// The general handler asks for no picks, so it has no help steps.
        /// </summary>
        private string[] GetHelpSteps()
        {
            return NoHelp;
        }
    }
}
