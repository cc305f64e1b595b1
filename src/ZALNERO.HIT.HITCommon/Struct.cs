namespace ZALNERO.HIT.HITCommon
{
}
