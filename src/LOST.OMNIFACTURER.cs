namespace LOST.OMNIFACTURER
{
}
