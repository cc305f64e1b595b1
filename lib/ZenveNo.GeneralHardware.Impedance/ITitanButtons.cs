namespace ZenveNo.GeneralHardware.Impedance
{
    /// <summary>
    /// The device's own buttons: the ear buttons and the three function keys, with the texts shown on the keys.
    /// </summary>
    public interface ITitanButtons
    {
        event TitanButtonEarSidePushedDelegate TitanButtonEarChanged;

        event TitanF3ButtonPushedDelegate TitanF3ButtonPushed;

        TitanF3Text F3Text { set; }
    }
}
