# Python macros of the example (examples/Macros): the methods of a class that take no argument but self.
class ThisApplication(object):
    def module_startup(self):
        self.count = 0

    def Hello(self):
        print("Hello from a Python macro")
        return "hello"

    def Area(self):
        width, depth = 0.3, 0.5
        return width * depth

    def scale(self, factor):
        return factor * 2

    def _helper(self):
        return None
