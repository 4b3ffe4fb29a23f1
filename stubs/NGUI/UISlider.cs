// Stand-in for the NGUI interface kit: UISlider, a progress bar that the player can drag.
public class UISlider : UIProgressBar { }
