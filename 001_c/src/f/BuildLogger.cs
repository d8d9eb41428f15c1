/*
 * Collects MSBuild errors and warnings into one text buffer, one line per message, by subscribing
 * to the event source in Initialize. Every error and warning is recorded whatever Verbosity is set
 * to. ErrorMessage is null until Initialize has run.
 */
using ICSharpCode.SharpDevelop.Project;
using Microsoft.Build.Framework;
using System.Text;

#nullable disable
namespace f;

public class BuildLogger : ILogger
{
    public string m_activeTaskName;
    public string m_parameters;
    public LoggerVerbosity m_verbosity;
    public StringBuilder m_errorMessage;

    /// <summary>
    /// Only the most recently started task's name is kept, and each new task overwrites it.
    /// </summary>
    private void OnTaskStarted(object sender, TaskStartedEventArgs e) => this.m_activeTaskName = e.TaskName;

    private void OnError(object sender, BuildErrorEventArgs e)
    {
        // The file, position, code and message are wrapped in a build-error object whose ToString
        // produces the line that is appended. IsWarning is set to false here and to true in
        // OnWarning.
        BuildError buildError = new BuildError(e.File, e.LineNumber, e.ColumnNumber, e.Code, e.Message);
        buildError.IsWarning = false;
        buildError.Subcategory = e.Subcategory;
        buildError.HelpKeyword = e.HelpKeyword;
        this.m_errorMessage.AppendLine(buildError.ToString());
    }

    private void OnWarning(object sender, BuildWarningEventArgs e)
    {
        BuildError buildError = new BuildError(e.File, e.LineNumber, e.ColumnNumber, e.Code, e.Message);
        buildError.IsWarning = true;
        buildError.Subcategory = e.Subcategory;
        buildError.HelpKeyword = e.HelpKeyword;
        this.m_errorMessage.AppendLine(buildError.ToString());
    }

    public virtual void Initialize(IEventSource eventSource)
    {
        eventSource.TaskStarted += new TaskStartedEventHandler(this.OnTaskStarted);
        eventSource.ErrorRaised += new BuildErrorEventHandler(this.OnError);
        eventSource.WarningRaised += new BuildWarningEventHandler(this.OnWarning);
        // A new buffer is created on each Initialize, so text gathered by an earlier build is
        // dropped.
        this.m_errorMessage = new StringBuilder();
    }

    public virtual LoggerVerbosity Verbosity
    {
        get => this.m_verbosity;
        set => this.m_verbosity = value;
    }

    public virtual string Parameters
    {
        get => this.m_parameters;
        set => this.m_parameters = value;
    }

    public StringBuilder ErrorMessage => this.m_errorMessage;

    /// <summary>
    /// The event handlers stay subscribed after shutdown, and the gathered text is kept for the
    /// caller to read.
    /// </summary>
    public virtual void Shutdown()
    {
    }
}
