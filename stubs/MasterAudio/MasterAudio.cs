// Stand-in for the MasterAudio asset (namespace DarkTonic.MasterAudio), the audio device of its
// sound groups. The scripts only import the namespace and call nothing in it, so this is an empty
// device: it exists so that the namespace does.
namespace DarkTonic.MasterAudio
{
    public class MasterAudio { }
}
