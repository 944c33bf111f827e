/*
 * Holds two switches, preprocessing and postprocessing, both on by default. Callers can set both
 * at once from a single level number, or count how many are on.
 */
namespace com.soldetro.common {
public class ProcessingOptions : global::com.soldetro.common.AbstractGraphObject {
    
    private bool preprocessing;

    private bool postprocessing;

    internal virtual bool IsPreprocessing() {
        return this.preprocessing;
    }
    
    internal virtual bool IsPostprocessing() {
        return this.postprocessing;
    }
    
    internal virtual void SetPreprocessing(bool b)
    {
        this.preprocessing = b;
    }
    
    internal virtual void SetPostprocessing(bool b)
    {
        this.postprocessing = b;
    }
    
    public ProcessingOptions(global::com.soldetro.graph.PrinoVan prinoVan) : base(prinoVan) {
        this.preprocessing = true;
        this.postprocessing = true;
    }
    
    /// <summary>
    /// Returns 0, 1 or 2; with the defaults it returns 2.
    /// </summary>
    public virtual int CountEnabledSteps() {
        int num = 0;
        if (this.IsPreprocessing())
        {
            num++;
        }
        if (this.IsPostprocessing())
        {
            num++;
        }
        return num;
    }
    
    /// <summary>
    /// Level 0 turns both off, 1 turns on only preprocessing, and 2 or more turns on both. A
    /// negative level changes nothing, so SetLevel3(-1) keeps the current settings.
    /// </summary>
    public virtual void SetLevel3(int num)
    {
        if (num == 0)
        {
            this.SetPreprocessing(false);
            this.SetPostprocessing(false);
        }
        else if (num == 1)
        {
            this.SetPreprocessing(true);
            this.SetPostprocessing(false);
        }
        else if (num >= 2)
        {
            this.SetPreprocessing(true);
            this.SetPostprocessing(true);
        }
    }
    
    protected internal override string GetDataName() {
        return new global::java.lang.StringBuilder().append("\tperform preprocessing = ").append(this.preprocessing).append(global::com.soldetro.util.TSSystem.eol).append("\tperform postprocessing = ").append(this.postprocessing).toString();
    }

}

}
