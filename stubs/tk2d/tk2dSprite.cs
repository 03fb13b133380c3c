// Stand-in for tk2d's tk2dSprite: a plain sprite.
public class tk2dSprite : tk2dBaseSprite
{
}
