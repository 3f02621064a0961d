/*
 * A pick tool named Attach feature that has no pick constraints and one help step. HandlePick
 * returns true without acting on the pick, and a right click clears the picks through
 * HandlePicksCleared.
 */
using System;
using System.Runtime.CompilerServices;
using ObveRex;
using PririRen;
using MeldaRen;

namespace SSQuote.Model;

public class AttachFeaturePickHandler : AbstractPickHandler
{
    public override string CommandName
    {
        get
        {
            return "Attach feature";
        }
    }

    public override Type[][] Constraints
    {
        get
        {
            return unconstrained;
        }
    }

    protected override string[] HelpSteps
    {
        get
        {
            return new string[] { "Pick the counter to attach the feature to" };
        }
    }
    

    public override void HandlePicksCleared()
    {
        base.HandlePicksCleared();
    }

    public override bool HandlePick()
    {
        return true;
    }

    protected override void PickVectorChange(BasicPickVector oldPickVector, BasicPickVector newPickVector)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private Body FindFeatureBody(Body head)
    {
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void RightClick()
    {
        // A right click drops the picks taken so far, along the same path as an ordinary clear.
        HandlePicksCleared();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private QuoteModel GetQuoteModel() 
    {
        // The as cast gives null when the model is not a QuoteModel, so callers must check the
        // result.
        return model as QuoteModel;
    }
}
