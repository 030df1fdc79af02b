// Stand-in for the demo namespace of a progress-bar asset (ProgressBar.Demo). The scripts only
// import the namespace and call nothing in it; this one empty type lets the namespace exist.
namespace ProgressBar.Demo
{
    public class ProgressBarDemo { }
}
